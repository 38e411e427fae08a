/*
 * Asset extending the shared gameplay settings with the mouse mode's owl and otter tuning, owl
 * attack timings, and footstep sound intervals, created from the ScriptableObjects menu.
 */
using GGJ22.Utils;
using UnityEngine;

[CreateAssetMenu(fileName = "MouseHunt_GameplaySettings", menuName = "ScriptableObjects/MouseHunt_GameplaySettings", order = 1)]
public class MouseHunt_GameplaySettings : BaseGameplaySettings
{
    [Header("Owl Settings")]
    public Rect owlDimension;
    public Vector3 owlClawOffset;

    [Header("Otter Settings")]
    public float otterEffectRadius = 0.0f;
    public float owlAttackDuration = 2.0f;
    public float owlOffScreenCooldown = 1.0f;
    public float owlReturnDuration = 1.0f;
    /// <summary>
    /// Its defaults bound MinMaxValue.Random to values between 0.1 and 0.2.
    /// </summary>
    public MinMaxValue otterSpeed = new MinMaxValue( 0.1f, 0.2f );
    public float otterSpeedDamping = 0.1f;
    public float otterRotationDamping = 0.1f;
    public float otterSFXFootstepInterval = 2.0f;

    [Header("Mouse Settings")]
    public float mouseSFXFootstepInterval = 1.0f;
}
