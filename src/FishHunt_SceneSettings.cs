using UnityEngine;
using GGJ22.Audio;

/// <summary>
/// Scene references for fish mode; note the otter sound sits under the Owl header and the owl sound
/// under Otter.
/// </summary>
public class FishHunt_SceneSettings : BaseSceneSettings
{
    [Header("Owl")]
    public Transform owlTransform;
    public Transform owlSightTransform;
    public Transform owlSightLookatTransform;
    public SFXObject otterSFXObject;

    [Header("Otter")]
    public Transform otterTransform;
    public SpriteRenderer otterSpriteRenderer;
    public SFXObject owlSFXObject;
    public Animator otterAnimator;
}
