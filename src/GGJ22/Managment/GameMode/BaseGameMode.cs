/*
 * Shared round logic for both hunts. Initialize resets the statistics and the spawn timer for a
 * new round. Each Loop advances the clock and every prey's age, and once per spawn interval it may
 * place one prey at a location. IsFinished compares the clock with the round's duration, and
 * Deinitialize removes every prey left without points. The two modes shown call base.Loop before
 * their own rules and work on the shared preys list through RemovePrey, RemovePreyNear,
 * PlayPreySFX and MoveOtter. Every is the interval timer they all use.
 */
using System.Collections.Generic;
using GGJ22.Audio;
using GGJ22.States;
using UnityEngine;

namespace GGJ22.Managment.GameMode
{

    /// <summary>
    /// Rules both modes share: the round's clock, prey spawning and the otter's movement.
    /// </summary>
    public abstract class BaseGameMode
    {

        /// <summary>
        /// location is the spawn point the prey took, and it is compared to tell whether that point
        /// is free; age counts seconds since the spawn.
        /// </summary>
        protected class Prey
        {
            public GameObject gameObject;
            public Transform location;
            public float age;
        }

        protected readonly List<Prey> preys = new List<Prey>();
        protected readonly GameStatistics gameStatistics;

        private readonly BaseSceneSettings sceneSettings;
        private readonly BaseGameplaySettings gameplaySettings;

        private float spawnTimer;
        private float spawnInterval;
        /// <summary>
        /// Initialize does not reset the otter's velocity, so it carries from one round into the
        /// next.
        /// </summary>
        private Vector3 otterVelocity;

        protected BaseGameMode( BaseSceneSettings sceneSettings, BaseGameplaySettings gameplaySettings, GameStatistics gameStatistics )
        {
            this.sceneSettings = sceneSettings;
            this.gameplaySettings = gameplaySettings;
            this.gameStatistics = gameStatistics;
        }

        public void Initialize()
        {
            gameStatistics.Reset();
            gameStatistics.duration = gameplaySettings.gameDuration;
            spawnTimer = 0.0f;
            // A fresh random interval is drawn for each round and after each spawn attempt.
            spawnInterval = gameplaySettings.preySpawnInterval.Random();
        }

        public virtual void Loop( float deltaTime )
        {
            gameStatistics.currentTime += deltaTime;
            preys.ForEach( prey => prey.age += deltaTime );

            if ( Every( ref spawnTimer, spawnInterval, deltaTime ) )
            {
                // The next interval is drawn before the checks below, so an attempt that places no
                // prey still starts a new wait.
                spawnInterval = gameplaySettings.preySpawnInterval.Random();
                var locations = new List<Transform>( sceneSettings.preyLocations );
                if ( gameplaySettings.spawnOnlyWhenLocationFree )
                {
                    locations.RemoveAll( location => preys.Exists( prey => prey.location == location ) );
                }
                // The spawn is skipped when no location is free or the random draw is not below
                // the chance: with a chance of 0.25 about one attempt in four spawns. The return
                // ends only this base Loop, and the subclass's Loop goes on.
                if ( locations.Count == 0 || Random.Range( 0.0f, 1.0f ) >= gameplaySettings.preyChanceOfSpawn ) return;

                var preyObject = Object.Instantiate( gameplaySettings.preyPrefab, sceneSettings.preyPoolTransform );
                var prey = new Prey { gameObject = preyObject, location = locations[Random.Range( 0, locations.Count )] };
                preyObject.transform.position = prey.location.position;
                preys.Add( prey );
            }
        }

        public bool IsFinished()
        {
            // The comparison uses >=, so a clock of exactly the duration already ends the round.
            return gameStatistics.currentTime >= gameStatistics.duration;
        }

        public virtual void Deinitialize()
        {
            // The loop always takes the first prey, because RemovePrey shrinks the list as it
            // goes.
            while ( preys.Count > 0 )
            {
                RemovePrey( preys[0], 0 );
            }
        }

        public virtual void DrawGizmos( BaseSceneSettings sceneSettings, BaseGameplaySettings gameplaySettings )
        {
            foreach ( var location in sceneSettings.preyLocations )
            {
                Gizmos.DrawWireCube( location.position, gameplaySettings.preyDimension );
            }
        }

        protected void RemovePrey( Prey prey, int points )
        {
            gameStatistics.score += points;
            preys.Remove( prey );
            Object.Destroy( prey.gameObject );
        }

        protected void RemovePreyNear( Vector3 position, float radius, int points )
        {
            // FindAll first copies the matches into a new list, so RemovePrey can take them out of
            // preys while ForEach walks the copy. A prey exactly radius away is not removed.
            preys.FindAll( prey => Vector3.Distance( prey.gameObject.transform.position, position ) < radius ).ForEach( prey => RemovePrey( prey, points ) );
        }

        protected void PlayPreySFX()
        {
            // A prey without an SFXObject is skipped.
            preys.ForEach( prey => prey.gameObject.GetComponent<SFXObject>()?.Play() );
        }

        // Velocity and heading ease toward the wanted ones; flipY keeps the otter upright heading left.
        protected void MoveOtter( Transform otterTransform, SpriteRenderer otterSpriteRenderer, Animator otterAnimator, Vector3 wantedVelocity, float speedDamping, float rotationDamping, float deltaTime )
        {
            // Lerp moves velocity a part deltaTime / speedDamping of the way to the wanted value:
            // with 1/30 s frames and a damping of 0.5, that is 1/15 of the gap each frame. A
            // damping below deltaTime makes the part exceed 1, and Vector3.Lerp clamps it, so the
            // change is immediate.
            otterVelocity = Vector3.Lerp( otterVelocity, wantedVelocity, deltaTime / speedDamping );
            otterTransform.position += otterVelocity * deltaTime;
            // Below this speed the heading and flip are left as they are, so a nearly stopped
            // otter does not spin.
            if ( otterVelocity.magnitude > 0.01f )
            {
                // The angle is measured from +x: a velocity of (-1, 0) gives 180°, and flipY is
                // then set.
                var angle = Mathf.Atan2( otterVelocity.y, otterVelocity.x ) * Mathf.Rad2Deg;
                // LerpAngle turns the short way around, so going from 350° to 10° passes through
                // 0°.
                otterTransform.eulerAngles = new Vector3( 0.0f, 0.0f, Mathf.LerpAngle( otterTransform.eulerAngles.z, angle, deltaTime / rotationDamping ) );
                otterSpriteRenderer.flipY = otterVelocity.x < 0.0f;
            }
            otterAnimator.SetFloat( "Speed", otterVelocity.magnitude );
        }

        protected static bool Every( ref float timer, float interval, float deltaTime )
        {
            timer += deltaTime;
            // The timer restarts at zero, so any time past the interval is lost: with 0.1 s steps
            // and a 0.25 s interval it fires every third step, which is every 0.3 s.
            if ( timer < interval ) return false;

            timer = 0.0f;
            return true;
        }

    }
}
