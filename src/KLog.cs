/*
 * Wraps Unity's Debug logging so every message is also added, one line each, to a static in-memory
 * buffer. Save writes that buffer to KLog.txt under Application.persistentDataPath, replacing the
 * file. Clear starts a new buffer, and Append creates one when needed, so logging works before any
 * Clear.
 */
using UnityEngine;
using System;
using System.Text;
using System.Diagnostics;

public static class KLog {

    /// <summary>
    /// Public, so other code can read or replace the buffer directly.
    /// </summary>
    public static StringBuilder _logStringBuilder = null;

    public static void Clear(){
        _logStringBuilder = new StringBuilder();
    }

    // every message also goes to the log buffer that Save writes out
    static void Append(object message) {
        if (_logStringBuilder == null) {
            _logStringBuilder = new StringBuilder();
        }
        // A null message is stored as the text Null.
        _logStringBuilder.AppendLine(message == null ? "Null" : message.ToString());
    }

    #region Debug
    
    /// <summary>
    /// A variant of Debug.Log that logs an error message to the console.
    /// </summary>
    /// <param name="message"></param>
    public static void LogError(object message)
    {
        UnityEngine.Debug.LogError(message);
        Append(message);
    }

    /// <summary>
    /// A variant of Debug.Log that logs an error message to the console.
    /// </summary>
    /// <param name="message"></param>
    /// <param name="context">Object to which message applies.</param>
    public static void LogError(object message, UnityEngine.Object context)
    {
        UnityEngine.Debug.LogError(message, context);
        Append(message);
    }

    /// <summary>
    /// A variant of Debug.Log that logs an warning message to the console.
    /// </summary>
    public static void LogWarning(object message)
    {
        UnityEngine.Debug.LogWarning(message);
        Append(message);
    }

    /// <summary>
    /// A variant of Debug.Log that logs an warning message to the console.
    /// </summary>
    public static void LogWarning(object message, UnityEngine.Object context)
    {
        UnityEngine.Debug.LogWarning(message, context);
        Append(message);
    }
    #endregion

    public static void Log(object message) {
        UnityEngine.Debug.Log(message);
        Append(message);
    }

    /// <summary>
    /// Log.
    /// </summary>
    /// <param name="message">Message.</param>
    /// <param name="target">Target.</param>
    public static void Log(object message, string target) {
        UnityEngine.Debug.Log(message);
        Append(message);
    }

    /// <summary>
    /// Save this instance.
    /// </summary>
    public static void Save() {
        // With no buffer yet the file is written empty; any earlier file is overwritten.
        System.IO.File.WriteAllText(System.IO.Path.Combine(Application.persistentDataPath, "KLog.txt"), _logStringBuilder == null ? "" : _logStringBuilder.ToString());
    }
}
