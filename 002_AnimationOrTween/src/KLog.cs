using UnityEngine;
using System;
using System.Text;
using System.Diagnostics;

public static class KLog {

    public static StringBuilder _logStringBuilder = null;

    public static void Clear(){

    }

    #region Debug
    
    /// <summary>
    /// A variant of Debug.Log that logs an error message to the console.
    /// </summary>
    /// <param name="message"></param>
    public static void LogError(object message)
    {
        UnityEngine.Debug.LogError(message);
    }

    /// <summary>
    /// A variant of Debug.Log that logs an error message to the console.
    /// </summary>
    /// <param name="message"></param>
    /// <param name="context">Object to which message applies.</param>
    public static void LogError(object message, UnityEngine.Object context)
    {
        UnityEngine.Debug.LogError(message, context);
    }

    /// <summary>
    /// A variant of Debug.Log that logs an warning message to the console.
    /// </summary>
    public static void LogWarning(object message)
    {
        UnityEngine.Debug.LogWarning(message);
    }

    /// <summary>
    /// A variant of Debug.Log that logs an warning message to the console.
    /// </summary>
    public static void LogWarning(object message, UnityEngine.Object context)
    {
        UnityEngine.Debug.LogWarning(message, context);
    }
    #endregion

    public static void Log(object message) {
        UnityEngine.Debug.Log(message);

    }

    /// <summary>
    /// Log.
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="target">Target.</param>
    public static void Log(object message, string target) {
        UnityEngine.Debug.Log(message);

    }

    /// <summary>
    /// Save this instance.
    /// </summary>
    public static void Save() {

    }
}
