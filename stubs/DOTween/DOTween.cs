// Plain stand-in for DOTween's DOFade, not DOTween's code: fades move on with the engine's frames.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening;

public static class DOTween
{

    private static readonly List<System.Func<float, bool>> fades = new List<System.Func<float, bool>>();

    /// <summary>
    /// Returns nothing and fades linearly here, whereas DOTween's DOFade returns a tweener and
    /// eases with OutQuad by default.
    /// </summary>
    public static void DOFade( this Image target, float endValue, float duration ) => Fade( target.color.a, endValue, duration, alpha => target.color = target.color with { a = alpha } );
    public static void DOFade( this CanvasGroup target, float endValue, float duration ) => Fade( target.alpha, endValue, duration, alpha => target.alpha = alpha );

    internal static void Step( float deltaTime )
    {
        fades.RemoveAll( fade => fade( deltaTime ) );
    }

    private static void Fade( float from, float to, float duration, System.Action<float> setAlpha )
    {
        var elapsed = 0.0f;
        fades.Add( deltaTime =>
        {
            var progress = Mathf.Clamp01( ( elapsed += deltaTime ) / duration );
            setAlpha( from + ( to - from ) * progress );
            return progress >= 1.0f;
        } );
    }

}
