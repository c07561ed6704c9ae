/*
 * Component that forwards messages to Unity's console at log, warning or error level.
 */
using UnityEngine;


namespace Talnovo.ErrorHandling {
  public class Debugger : MonoBehaviour {
    public void Log(string message) {
      Debug.Log(message);
    }

    public void LogWarning(string message) {
      Debug.LogWarning(message);
    }

    public void LogError(string message) {
      Debug.LogError(message);
    }
  }
}
