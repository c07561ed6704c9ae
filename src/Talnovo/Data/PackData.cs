/*
 * Serializable pack reference, identified by numeric id and slug.
 */
using System;
using Talnovo.DialogueSystem;

namespace Talnovo.Data {
    [Serializable]
    public class PackData {
        public int                   ID;
        public string                slug;
    }
}
