/*
 * Serializable error record with a type, a numeric status and a message.
 */
using System;
using Talnovo.Conditions;
using UnityEngine;

namespace Talnovo.ErrorHandling {
[Serializable]
public class TalnovoError {
    public string type;
    public int    status;
    public string message;
}
}
