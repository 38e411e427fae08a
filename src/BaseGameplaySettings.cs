/*
 * Asset of tuning values common to both hunt modes, which GameController passes into the game mode
 * and UIManager reads for the summary text.
 */
using GGJ22.Utils;
using UnityEngine;

public class BaseGameplaySettings : ScriptableObject
{

    [Header("Prey Settings")]
    public GameObject preyPrefab = null;
    public Vector2 preyDimension;

    [Header("General Settings")]
    public float gameDuration = 60.0f;
    public MinMaxValue preySpawnInterval = new MinMaxValue( 1.0f, 3.0f );
    public float preyChanceOfSpawn = 1.0f;
    public bool spawnOnlyWhenLocationFree = true;

    [Header("Summary")]
    public float preyToDayFactor = 1.0f/10.0f;
    public float foodPerDayPreditor = 1.0f;
    public string preditorName = "";
    public string preyName = "";

}
