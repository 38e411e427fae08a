/*
 * The fish hunt's per-frame rules, run after the base spawning. The axis input steers the otter,
 * which is then clamped inside a playground rectangle centred on the origin. Fish older than
 * preyDuration vanish without points, and each fish within otterEffectRadius of the otter scores
 * one. The otter's swim sound plays on an interval while input is held, and all fish sounds play
 * on their own interval. The owl's sight marker trails the otter at no more than owlSightRadius
 * from the owl, and the owl's sound plays when the otter comes within that radius.
 */
using GGJ22.States;
using UnityEngine;

namespace GGJ22.Managment.GameMode
{

    /// <summary>
    /// The player swims the otter onto the fish inside the playground while the owl watches it.
    /// </summary>
    public class FishHuntGameMode : BaseGameMode
    {

        private readonly FishHunt_SceneSettings sceneSettings;
        private readonly FishHunt_GameplaySettings gameplaySettings;

        /// <summary>
        /// swimming and otterInSight keep the previous frame's result, so a new stroke and a new
        /// sighting can be told from held ones.
        /// </summary>
        private bool swimming;
        private bool otterInSight;
        private float otterSpeed;
        private float otterSFXTimer;
        private float fishSFXTimer;

        public FishHuntGameMode( BaseSceneSettings sceneSettings, BaseGameplaySettings gameplaySettings, GameStatistics gameStatistics )
            : base( sceneSettings, gameplaySettings, gameStatistics )
        {
            // The casts throw when the scene or gameplay settings given are not the fish hunt's.
            this.sceneSettings = (FishHunt_SceneSettings)sceneSettings;
            this.gameplaySettings = (FishHunt_GameplaySettings)gameplaySettings;
        }

        public override void Loop( float deltaTime )
        {
            base.Loop( deltaTime );

            // A new stroke, input after none, counts and draws its speed.
            var input = new Vector3( Input.GetAxis( "Horizontal" ), Input.GetAxis( "Vertical" ), 0.0f );
            if ( input.magnitude > 0.0f && !swimming )
            {
                gameStatistics.inputPressed++;
                // The speed is drawn once per stroke and kept for as long as input is held.
                otterSpeed = gameplaySettings.otterSpeed.Random();
            }
            swimming = input.magnitude > 0.0f;

            var otterTransform = sceneSettings.otterTransform;
            // Normalizing gives a diagonal input of (1,1) the same speed as (1,0). No input gives
            // a zero wanted velocity, so the otter eases to a stop.
            MoveOtter( otterTransform, sceneSettings.otterSpriteRenderer, sceneSettings.otterAnimator, input.normalized * otterSpeed, gameplaySettings.otterSpeedDamping, gameplaySettings.otterRotationDamping, deltaTime );
            var bounds = gameplaySettings.playgroundArea / 2.0f;
            var position = otterTransform.position;
            // The clamp is applied after the move: with the 16 by 9 area, bounds are ±8 by ±4.5,
            // and an otter moved to (9, 2) is put back at (8, 2).
            otterTransform.position = new Vector3( Mathf.Clamp( position.x, -bounds.x, bounds.x ), Mathf.Clamp( position.y, -bounds.y, bounds.y ), position.z );

            // Expired fish are removed before the catch check, so a fish that reaches its age
            // limit this frame scores nothing.
            preys.FindAll( prey => prey.age >= gameplaySettings.preyDuration ).ForEach( prey => RemovePrey( prey, 0 ) );
            RemovePreyNear( otterTransform.position, gameplaySettings.otterEffectRadius, 1 );

            // Because of the &&, the swim timer advances only while swimming; between strokes it
            // pauses and keeps its count.
            if ( swimming && Every( ref otterSFXTimer, gameplaySettings.otterSFXSwimInterval, deltaTime ) )
            {
                sceneSettings.otterSFXObject.Play();
            }
            if ( Every( ref fishSFXTimer, gameplaySettings.fishSFXSwimInterval, deltaTime ) )
            {
                PlayPreySFX();
            }

            var owlPosition = sceneSettings.owlTransform.position;
            var lookat = sceneSettings.owlSightLookatTransform;
            // The look-at point trails the otter by the same kind of easing MoveOtter uses, with
            // owlSpeedDamping setting the lag.
            lookat.position = Vector3.Lerp( lookat.position, otterTransform.position, deltaTime / gameplaySettings.owlSpeedDamping );
            // The marker stays within the sight radius: with the owl at (-6, 3.5), a radius of 3
            // and the look-at point at (4, 3.5), it sits at (-3, 3.5).
            sceneSettings.owlSightTransform.position = owlPosition + Vector3.ClampMagnitude( lookat.position - owlPosition, gameplaySettings.owlSightRadius );

            var inSight = Vector3.Distance( otterTransform.position, owlPosition ) <= gameplaySettings.owlSightRadius;
            // The sound plays only on the frame the otter enters the radius, not while it stays
            // inside.
            if ( inSight && !otterInSight )
            {
                sceneSettings.owlSFXObject.Play();
            }
            otterInSight = inSight;
        }

        public override void DrawGizmos( BaseSceneSettings sceneSettings, BaseGameplaySettings gameplaySettings )
        {
            base.DrawGizmos( sceneSettings, gameplaySettings );

            var scene = (FishHunt_SceneSettings)sceneSettings;
            var settings = (FishHunt_GameplaySettings)gameplaySettings;
            // The rectangle is drawn around the origin, the same area the otter is clamped to.
            Gizmos.DrawWireCube( Vector3.zero, settings.playgroundArea );
            Gizmos.DrawWireSphere( scene.otterTransform.position, settings.otterEffectRadius );
            Gizmos.DrawWireSphere( scene.owlTransform.position, settings.owlSightRadius );
        }

    }
}
