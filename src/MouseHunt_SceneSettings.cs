/*
 * Scene references for the mouse mode: the owl with its attack and return path points, and the
 * otter with its sprite, animator and sound objects.
 */
using UnityEngine;
using GGJ22.Audio;

public class MouseHunt_SceneSettings : BaseSceneSettings
{
    [Header("Owl")]
    public Transform owlTransform;
    public Transform[] owlAttackPath;
    public Transform[] owlReturnPath;
    public SFXObject owlSFXObject;

    [Header("Otter")]
    public Transform otterTransform;
    public SFXObject otterSFXObject;
    public SpriteRenderer otterSpriteRenderer;
    public Animator otterAnimator;
}
