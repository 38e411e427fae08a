// Plain stand-in for Unity's math types, not Unity's code.
namespace UnityEngine;

/// <summary>
/// Vectors, rects and colors here are records, so == and Equals compare fields exactly, whereas
/// Unity's Vector2 and Vector3 == allow a small tolerance.
/// </summary>
public record struct Vector2( float x, float y )
{

    public static Vector2 operator +( Vector2 a, Vector2 b ) => new Vector2( a.x + b.x, a.y + b.y );
    public static Vector2 operator -( Vector2 a, Vector2 b ) => new Vector2( a.x - b.x, a.y - b.y );
    public static Vector2 operator /( Vector2 a, float d ) => new Vector2( a.x / d, a.y / d );
    public static implicit operator Vector3( Vector2 v ) => new Vector3( v.x, v.y, 0.0f );

}

public record struct Vector3( float x, float y, float z )
{

    public static Vector3 zero => new Vector3();
    public float magnitude => System.MathF.Sqrt( x * x + y * y + z * z );
    public Vector3 normalized => magnitude > 1E-05f ? this * ( 1.0f / magnitude ) : zero;

    public static Vector3 operator +( Vector3 a, Vector3 b ) => new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
    public static Vector3 operator -( Vector3 a, Vector3 b ) => new Vector3( a.x - b.x, a.y - b.y, a.z - b.z );
    public static Vector3 operator *( Vector3 a, float d ) => new Vector3( a.x * d, a.y * d, a.z * d );
    public static implicit operator Vector2( Vector3 v ) => new Vector2( v.x, v.y );

    public static float Distance( Vector3 a, Vector3 b ) => ( a - b ).magnitude;
    public static Vector3 Lerp( Vector3 a, Vector3 b, float t ) => a + ( b - a ) * Mathf.Clamp01( t );
    public static Vector3 ClampMagnitude( Vector3 vector, float maxLength ) => vector.magnitude > maxLength ? vector.normalized * maxLength : vector;

    /// <summary>
    /// Trailing zeros are dropped, giving "(-7, 3, 0)", where Unity prints a fixed number of
    /// decimals.
    /// </summary>
    public override string ToString() => System.FormattableString.Invariant( $"({x:0.##}, {y:0.##}, {z:0.##})" );

}

public record struct Rect( Vector2 position, Vector2 size )
{

    public Rect( float x, float y, float width, float height ) : this( new Vector2( x, y ), new Vector2( width, height ) )
    {
    }

    public Vector2 center => position + size / 2.0f;

    public bool Overlaps( Rect other ) => other.position.x < position.x + size.x && position.x < other.position.x + other.size.x && other.position.y < position.y + size.y && position.y < other.position.y + other.size.y;

}

public record struct Color( float r, float g, float b, float a );

public static class Mathf
{

    public const float Rad2Deg = 180.0f / System.MathF.PI;

    /// <summary>
    /// This throws when min exceeds max, unlike Unity, which does not throw.
    /// </summary>
    public static float Clamp( float value, float min, float max ) => System.Math.Clamp( value, min, max );
    public static float Clamp01( float value ) => Clamp( value, 0.0f, 1.0f );
    public static int Min( int a, int b ) => System.Math.Min( a, b );
    public static float Atan2( float y, float x ) => System.MathF.Atan2( y, x );
    public static float LerpAngle( float a, float b, float t ) => a + ( ( ( b - a ) % 360.0f + 540.0f ) % 360.0f - 180.0f ) * Clamp01( t );

}

public static class Random
{

    private static readonly System.Random random = new System.Random();

    public static int Range( int min, int max ) => random.Next( min, max );
    public static float Range( float min, float max ) => min + (float)random.NextDouble() * ( max - min );

}
