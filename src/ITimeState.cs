using UnityEngine;

/// <summary>
/// 時間狀態機的 Interface 所有繼承它的都需要實作 HandleEvent ()  
/// </summary>
public interface ITimeState {

    void HandleEvent ();

    /// <summary>
    /// Get-only, so callers can read the name but never assign it.
    /// </summary>
    string stateName { get;}
    
}
