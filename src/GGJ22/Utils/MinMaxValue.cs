/*
 * Serializable pair of floats edited in the inspector; Random returns a value from
 * UnityEngine.Random.Range between min and max, both inclusive.
 */
using UnityEngine;

namespace GGJ22.Utils
{

    [System.Serializable]
    public struct MinMaxValue
    {
        public float min;
        public float max;

        public MinMaxValue( float min, float max )
        {
            this.min = min;
            this.max = max;
        }

        public float Random()
        {
            return UnityEngine.Random.Range( min, max );
        }

    }
}
