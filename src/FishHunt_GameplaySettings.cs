/*
 * Asset extending the shared gameplay settings with values for the fish mode's playground, prey,
 * owl, otter and fish, created from the ScriptableObjects menu.
 */
using GGJ22.Utils;
using UnityEngine;

[CreateAssetMenu(fileName = "FishHunt_GameplaySettings", menuName = "ScriptableObjects/FishHunt_GameplaySettings", order = 1)]
public class FishHunt_GameplaySettings : BaseGameplaySettings
{
    [Header("Fishhunt Settings")]
    public Vector2 playgroundArea = new Vector2( 1.0f, 1.0f );
    public float preyDuration = 2.0f;

    [Header("Owl Settings")]
    public float owlSightRadius = 5.0f;
    public float owlSpeedDamping = 0.1f;

    [Header("Otter Settings")]
    public float otterEffectRadius = 0.75f;
    /// <summary>
    /// Its defaults bound MinMaxValue.Random to values between 0.1 and 0.2.
    /// </summary>
    public MinMaxValue otterSpeed = new MinMaxValue( 0.1f, 0.2f );
    public float otterSpeedDamping = 0.1f;
    public float otterRotationDamping = 0.1f;
    public float otterSFXSwimInterval = 0.2f;


    [Header("Fish Settings")]
    public float fishSFXSwimInterval = 0.5f;
}
