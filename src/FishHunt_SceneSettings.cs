/*
 * Adds the owl and otter objects, their sound objects, the otter's sprite and animator, and the
 * owl sight transforms to the base references.
 */
using UnityEngine;
using GGJ22.Audio;

/// <summary>
/// Scene references for fish mode.
/// </summary>
public class FishHunt_SceneSettings : BaseSceneSettings
{
    [Header("Owl")]
    public Transform owlTransform;
    public Transform owlSightTransform;
    public Transform owlSightLookatTransform;
    public SFXObject owlSFXObject;

    [Header("Otter")]
    public Transform otterTransform;
    public SpriteRenderer otterSpriteRenderer;
    public SFXObject otterSFXObject;
    public Animator otterAnimator;
}
