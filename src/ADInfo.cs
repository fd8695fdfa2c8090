/*
 * Holds ad-network identifiers as a ScriptableObject asset that is edited in the Inspector and
 * loaded from Resources through the static Instance property. Serialized private fields are
 * grouped per network and per platform, and the public expression-bodied properties expose the
 * Android-suffixed values to callers. Callers reach every value through Instance, so the asset
 * must sit under a Resources folder with the name the loader asks for.
 */
using UnityEngine;

/// <summary>  
/// 此类存储测试广告SDK的相关配置信息。  
/// </summary>
public class ADInfo : ScriptableObject
{

    #region Singleton

    /// <summary>
    /// Cached asset reference; it stays null until a load succeeds.
    /// </summary>
    private static ADInfo instance;


    #endregion

    [SerializeField]
    public string Unity_Ad_GameId_Android;

    [SerializeField]
    public string Unity_Ad_GameId_IOS;

    /// <summary>
    /// Space only adds gaps between groups in the Inspector and has no effect on the serialized
    /// data.
    /// </summary>
    [Space(10)]
    [SerializeField]
    private string TT_AppName_Android;
    [SerializeField]
    private string TT_AdId_Android;
    [SerializeField]
    private string TT_BannerCodeID_Android;
    [SerializeField]
    private string TT_CubeCodeID_Android;
    [SerializeField]
    private string TT_InterteristalCodeID_Android;
    [SerializeField]
    private string TT_FullScreenVideoCodeID_Android;
    [SerializeField]
    private string TT_RewardVideoCodeID_Android;

    [Space(10)]
    [SerializeField]
    private string TT_AppName_IOS;
    [SerializeField]
    private string TT_AdId_IOS;
    [SerializeField]
    private string TT_BannerCodeID_IOS;
    [SerializeField]
    private string TT_CubeCodeID_IOS;
    [SerializeField]
    private string TT_InterteristalCodeID_IOS;
    [SerializeField]
    private string TT_FullScreenVideoCodeID_IOS;
    [SerializeField]
    private string TT_RewardVideoCodeID_IOS;

    [Space(20)]
    [SerializeField]
    private string GoogleAD_appId_Android;
    [SerializeField]
    private string GoogleAD_adUnitId_Banner_Android;
    [SerializeField]
    private string GoogleAD_adUnitId_Interstitial_Android;
    [SerializeField]
    private string GoogleAD_adUnitId_RewardVideo_Android;


    [Space(10)]
    [SerializeField]
    private string GoogleAD_appId_IOS;
    [SerializeField]
    private string GoogleAD_adUnitId_Banner_IOS;
    [SerializeField]
    private string GoogleAD_adUnitId_Interstitial_IOS;
    [SerializeField]
    private string GoogleAD_adUnitId_RewardVideo_IOS;

    public static ADInfo Instance
    {
        get
        {
            // If no asset is found, Resources.Load returns null, so instance stays null and each
            // later access tries the load again and again returns null.
            if (instance == null)
            {
                instance = Resources.Load<ADInfo>("ADInfo");
            }

            return instance;
        }
    }

    /// <summary>
    /// Each property below forwards its Android-suffixed field.
    /// </summary>
    public string TT_AppName => TT_AppName_Android;

    public string TT_AdId => TT_AdId_Android;

    public string TT_BannerCodeID => TT_BannerCodeID_Android;

    public string TT_CubeCodeID => TT_CubeCodeID_Android;

    public string TT_InterteristalCodeID => TT_InterteristalCodeID_Android;

    public string TT_FullScreenVideoCodeID => TT_FullScreenVideoCodeID_Android;

    public string TT_RewardVideoCodeID => TT_RewardVideoCodeID_Android;

    public string GoogleAD_appId => GoogleAD_appId_Android;

    public string GoogleAD_adUnitId_Banner => GoogleAD_adUnitId_Banner_Android;

    public string GoogleAD_adUnitId_Interstitial => GoogleAD_adUnitId_Interstitial_Android;

    public string GoogleAD_adUnitId_RewardVideo => GoogleAD_adUnitId_RewardVideo_Android;

    public string Unity_Ad_GameId => Unity_Ad_GameId_Android;
}
