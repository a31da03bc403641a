using UnityEngine;

/// <summary>
/// Global tuning values held on a scene object. Inspector-serialised values replace these field
/// defaults on existing components.
/// </summary>
public class GameTuningValues : MonoBehaviour
{
	public RunMode ForceRunModeTo;
	public Shader NoLightingTransparentTreeShader;
	public Shader RealtimeShadowsTerrainShader;
	public QualityLevel ForceQualityLevelTo = QualityLevel.None;
	public string __ = string.Empty;
	public int SleepMilliseconds = 15;
	public string _;
	/// <summary>
	/// For example, a 50-character strap script needs 0.1 * 50 = 5 seconds.
	/// </summary>
	public float ReadTimePerCharacter = 0.1f; // Number of seconds required per character of a strap script
	public float CameraListenerFollowFactor; // How closely the listener follows the tactical camera position
	public bool FrozenAtomIdle;
	public float ContactFightAnimationSpeedFactor = 1f; // Scales world time for battle units' fight animations
	public float UnitUpDownRechargeDuration = 5f; // Seconds to wait between using a unit's under-level and over-level abilities
	/// <summary>
	/// There is one fighting distance per pair of weapon types. Spear against spear is the longest,
	/// at 1.2.
	/// </summary>
	public float SwordSwordFightingDistance = 0.8f; // Distance units must be to fight (Unity units)
	public float SwordSpearFightingDistance = 1f; // Distance units must be to fight (Unity units)
	public float DualSwordSpearFightingDistance = 1f; // Distance units must be to fight (Unity units)
	public float SwordCavalryFightingDistance = 1f; // Distance units must be to fight (Unity units)
	public float SpearSpearFightingDistance = 1.2f; // Distance units must be to fight (Unity units)
	public float SpearCavalryFightingDistance = 1f; // Distance units must be to fight (Unity units)
	public float CavalryCavalryFightingDistance = 1f; // Distance units must be to fight (Unity units)
	/// <summary>
	/// Scales are per axis, so the warbanner scale is non-uniform.
	/// </summary>
	public Vector3 BattleUnitScale = new Vector3 (1.3f, 1.3f, 1.3f);
	public Vector3 CavalryUnitScale = new Vector3 (1.1f, 1.1f, 1.1f);
	public Vector3 WarbannerUnitScale = new Vector3 (0.6f, 1f, 0.75f);
	public float CameraDragScale = 0.4f;
	public float BuildingToGridSnapRadius = 10f;
	public TextAsset TuningParametersTextAsset;
	public TextAsset LocalizedStringsMobile;
	public TextAsset LocalizedStringsPCMac;
	public TextAsset LocalizedStoryStrings;
	public TextAsset LevelsList;
	public TextAsset UpgradesExport;
	public TextAsset AudioVariations;
	public float CannonWalkSpeed = 0.5f;
	public float SwordWalkSpeed = 1f;
	public float CavalryWalkSpeed = 1.5f;
	/// <summary>
	/// Min and Max pairs; bows and guns have both ends set equal.
	/// </summary>
	public int BowAimCyclesMin = 2;
	public int BowAimCycleMax = 2;
	public int CannonReloadCyclesMin = 9;
	public int CannonReloadCyclesMax = 11;
	public int GunReloadCyclesMin = 3;
	public int GunReloadCyclesMax = 3;
	public float ArrowSpeed = 5f;
	public float CannonballSpeed = 5f;
	public float BulletSpeed = 5f;
	public float ShurikenSpeed = 5f;
	public float TorchThrowSpeed = 2f;
	public float CameraNearPlaneDistance = 5f;
	public float CameraZoomScaleFactor = 15f;
	public float CameraZoomTargetZOffset = 25;
	public float CameraZoomRotationFactor = 10f;
	public float CameraZoomMoveBackFactor1 = 5f;
	public float CameraZoomMoveBackFactor2 = 1.5f;
	public GameObject CraneModel;
	public GameObject CrowModel;
	public GameObject SeagullModel;
	public Shader TreeWindShader;
}
