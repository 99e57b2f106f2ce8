using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Localization;
#if UNITY_EDITOR
using UnityEditor.Localization.Samples;
using UnityEditor.AddressableAssets;
using UnityEditor.AddressableAssets.Settings;
#endif

namespace UnityEditor.Localization.Samples
{
    /// <summary>
    /// An example for how to get a localized string using the <see cref="LocalizedString.GetLocalizedString"/> methods.
    /// </summary>
    public class LocalizedStringGetLocalizedStringExample : MonoBehaviour
    {
        public LocalizedString stringRef = new LocalizedString() { TableReference = "My String Table", TableEntryReference = "Hello World" };

        void OnGUI()
        {
            var op = stringRef.GetLocalizedString();
            if (op.IsDone && op.Status == UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationStatus.Succeeded)
            {
                GUILayout.Label(op.Result);
            }
        }
    }
}
