using UnityEngine;

/// <summary>
/// 負責從 JSON 讀入相關 Data 時會經過的幾個 interface
/// </summary>
public interface InitUnitInterface
{
    /// <summary>
    /// Callers may omit referenceData, so implementations get null then.
    /// </summary>
    DataParent InitUnit(int ID, DataParent referenceData = null);
}
