/*
 * The mouse hunt's per-frame rules, run after the base spawning. A Fire1 press while the owl waits
 * starts its cycle. The owl dives along the attack path over owlAttackDuration, catching mice in
 * its claw box, then stays at the path's end for owlOffScreenCooldown. It then flies the return
 * path over owlReturnDuration and waits again. Meanwhile the otter walks between random prey
 * locations and removes nearby mice without points, and footstep timers play the otter's and the
 * mice's sounds. Deinitialize puts the owl back at the attack path's start.
 */
using GGJ22.States;
using UnityEngine;

namespace GGJ22.Managment.GameMode
{

    /// <summary>
    /// The player's owl dives along its path onto mice; the otter walks about and scares them off.
    /// </summary>
    public class MouseHuntGameMode : BaseGameMode
    {

        private readonly MouseHunt_SceneSettings sceneSettings;
        private readonly MouseHunt_GameplaySettings gameplaySettings;

        // Seconds since the owl's attack began; below zero it waits.
        private float owlTime = -1.0f;
        /// <summary>
        /// The target is null on the first frame, which makes the otter pick one at once.
        /// </summary>
        private Transform otterTarget;
        private float otterSpeed;
        private float otterSFXTimer;
        private float mouseSFXTimer;

        public MouseHuntGameMode( BaseSceneSettings sceneSettings, BaseGameplaySettings gameplaySettings, GameStatistics gameStatistics )
            : base( sceneSettings, gameplaySettings, gameStatistics )
        {
            this.sceneSettings = (MouseHunt_SceneSettings)sceneSettings;
            this.gameplaySettings = (MouseHunt_GameplaySettings)gameplaySettings;
        }

        public override void Loop( float deltaTime )
        {
            base.Loop( deltaTime );

            if ( Input.GetButtonDown( "Fire1" ) )
            {
                // Every press is counted, but only a press while the owl waits (owlTime below
                // zero) starts a dive.
                gameStatistics.inputPressed++;
                if ( owlTime < 0.0f )
                {
                    sceneSettings.owlSFXObject.Play();
                    owlTime = 0.0f;
                }
            }

            // Attack, wait off screen, return, then wait.
            var returnTime = owlTime - gameplaySettings.owlAttackDuration - gameplaySettings.owlOffScreenCooldown;
            // Example with a 1 s attack and a 2 s cooldown. An owlTime of 0.5 gives a returnTime
            // of -2.5, which is mid-dive. An owlTime of 2 gives -1: progress is past 1, so
            // FlyAlong holds the attack path's last point and CatchMice still runs. An owlTime of
            // 3.5 gives 0.5 along the return.
            if ( owlTime < 0.0f )
            {
                sceneSettings.owlTransform.position = sceneSettings.owlAttackPath[0].position;
            }
            else if ( returnTime < 0.0f )
            {
                // owlTime is advanced inside the call, so the progress uses this frame's new time.
                FlyAlong( sceneSettings.owlAttackPath, ( owlTime += deltaTime ) / gameplaySettings.owlAttackDuration );
                CatchMice();
            }
            else
            {
                FlyAlong( sceneSettings.owlReturnPath, returnTime / gameplaySettings.owlReturnDuration );
                // returnTime is taken before this frame's step. Once it reaches owlReturnDuration,
                // owlTime drops to -1 and the owl waits at the attack path's start.
                owlTime = returnTime < gameplaySettings.owlReturnDuration ? owlTime + deltaTime : -1.0f;
            }

            var otterTransform = sceneSettings.otterTransform;
            // A new target and speed are chosen when the otter is within 0.1 of its target. The
            // draw may pick the same location again, and then it repeats on the next frame.
            if ( otterTarget == null || Vector3.Distance( otterTransform.position, otterTarget.position ) < 0.1f )
            {
                otterTarget = sceneSettings.preyLocations[Random.Range( 0, sceneSettings.preyLocations.Length )];
                otterSpeed = gameplaySettings.otterSpeed.Random();
            }
            MoveOtter( otterTransform, sceneSettings.otterSpriteRenderer, sceneSettings.otterAnimator, ( otterTarget.position - otterTransform.position ).normalized * otterSpeed, gameplaySettings.otterSpeedDamping, gameplaySettings.otterRotationDamping, deltaTime );
            // The otter scores nothing: the mice it reaches are just taken out.
            RemovePreyNear( otterTransform.position, gameplaySettings.otterEffectRadius, 0 );

            if ( Every( ref otterSFXTimer, gameplaySettings.otterSFXFootstepInterval, deltaTime ) )
            {
                sceneSettings.otterSFXObject.Play();
            }
            if ( Every( ref mouseSFXTimer, gameplaySettings.mouseSFXFootstepInterval, deltaTime ) )
            {
                PlayPreySFX();
            }
        }

        public override void Deinitialize()
        {
            base.Deinitialize();
            owlTime = -1.0f;
            // The owl is put back at once, so it does not stay mid-path after the round.
            sceneSettings.owlTransform.position = sceneSettings.owlAttackPath[0].position;
        }

        public override void DrawGizmos( BaseSceneSettings sceneSettings, BaseGameplaySettings gameplaySettings )
        {
            base.DrawGizmos( sceneSettings, gameplaySettings );

            var scene = (MouseHunt_SceneSettings)sceneSettings;
            foreach ( var path in new[] { scene.owlAttackPath, scene.owlReturnPath } )
            {
                // Starting at 1 draws one line between each pair of neighbouring points; a path of
                // one point draws none.
                for ( var i = 1; i < path.Length; ++i )
                {
                    Gizmos.DrawLine( path[i - 1].position, path[i].position );
                }
            }
            var clawBox = ClawBox( scene.owlTransform.position, (MouseHunt_GameplaySettings)gameplaySettings );
            Gizmos.DrawWireCube( clawBox.center, clawBox.size );
        }

        private void FlyAlong( Transform[] path, float progress )
        {
            // The progress is mapped onto the path's segments. With three points, a progress of
            // 0.75 gives point 1.5, so index 1, halfway from path[1] to path[2]. A progress of 1
            // gives point 2, and Min keeps the index at 1, so the owl ends exactly on the last
            // point.
            var point = Mathf.Clamp01( progress ) * ( path.Length - 1 );
            var index = Mathf.Min( (int)point, path.Length - 2 );
            sceneSettings.owlTransform.position = Vector3.Lerp( path[index].position, path[index + 1].position, point - index );
        }

        private void CatchMice()
        {
            var clawBox = ClawBox( sceneSettings.owlTransform.position, gameplaySettings );
            // Each mouse is a preyDimension box centred on its position. Any overlap with the claw
            // box catches it for one point.
            preys.FindAll( prey => clawBox.Overlaps( new Rect( (Vector2)prey.gameObject.transform.position - gameplaySettings.preyDimension / 2.0f, gameplaySettings.preyDimension ) ) ).ForEach( prey => RemovePrey( prey, 1 ) );
        }

        private static Rect ClawBox( Vector3 owlPosition, MouseHunt_GameplaySettings gameplaySettings )
        {
            // With an owlDimension of (-0.5, -0.5, 1, 1) and a claw offset of (0, -0.5), an owl at
            // (0, 0) gets a 1 by 1 box from (-0.5, -1), centred half a unit below the owl.
            return new Rect( gameplaySettings.owlDimension.position + (Vector2)( owlPosition + gameplaySettings.owlClawOffset ), gameplaySettings.owlDimension.size );
        }

    }
}
