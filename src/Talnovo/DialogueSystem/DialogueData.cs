/*
 * Serializable conversation: an ordered list of texts, each tagged with its speaker type, plus a
 * read flag that is set when playback starts.
 */
using System.Collections.Generic;

namespace Talnovo.DialogueSystem {
    [System.Serializable]
    public class DialogueBubbleData {
        public Bubble.BubbleType    type;
        public string               content;
    }

    [System.Serializable]
    public class DialogueData {
        public          List<DialogueBubbleData>    dialogueBubbleData      = new List<DialogueBubbleData>();
        public          bool                        HasDialogueBeenRead     { get; set; }
    }
}
