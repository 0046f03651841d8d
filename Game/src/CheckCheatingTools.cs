/*
 * Starts three cheat detectors when the component starts and records each detection in a static
 * flag that other code can read, and no code here sets a flag back to false. OnChangeAllValuesKey
 * picks new random crypto keys for obscured ints, floats, bools and strings.
 */
using CodeStage.AntiCheat.Detectors;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class CheckCheatingTools : MonoBehaviour
{
    public static ObscuredBool IsCrackValues = false;
    public static ObscuredBool IsCrackPrefs = false;
    public static ObscuredBool IsCrackSpeed = false;

    // Use this for initialization
    void Start()
    {
        //开始检查
        ObscuredCheatingDetector.StartDetection(OnCheatingDetectionValues);
        ObscuredPrefs.onAlterationDetected = OnCheatingDetectionPrefs;
        SpeedHackDetector.StartDetection(OnCheatingDetectionSpeed);
    }

    //数值作弊
    private void OnCheatingDetectionValues()
    {
        IsCrackValues = true;
    }

    //修改存储
    private void OnCheatingDetectionPrefs()
    {
        IsCrackPrefs = true;
    }

    //加速作弊
    private void OnCheatingDetectionSpeed()
    {
        IsCrackSpeed = true;
    }



    public static void OnChangeAllValuesKey()
    {
        // Each int key is drawn from 10000 to 99999, because Random.Range with ints excludes the
        // upper bound.
        ObscuredInt.SetNewCryptoKey(Random.Range(10000, 100000));
        ObscuredFloat.SetNewCryptoKey(Random.Range(10000, 100000));
        ObscuredBool.SetNewCryptoKey((byte)Random.Range(1000, 10000));
        ObscuredString.SetNewCryptoKey(Random.Range(10000, 100000).ToString());
    }
}
