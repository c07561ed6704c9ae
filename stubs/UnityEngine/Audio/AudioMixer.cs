// Stand-in for the engine's AudioMixer and AudioMixerGroup (UnityEngine.Audio): a mixer asset holds its
// groups by path under "Master" and mixes nothing. With no mixer asset files here, a group that the
// blank mixer is asked for and lacks is made then, named after the path (as a blank placeholder prefab
// is made for a prefab asked for by name), so the scripts find the groups the real asset holds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly List<AudioMixerGroup> groups = new List<AudioMixerGroup>();

        AudioMixer()
        {
            groups.Add(new AudioMixerGroup("Master"));
        }

        // The engine matches the sub path against each group's path below the mixer ("Master/...").
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            AudioMixerGroup[] found = groups
                .Where(g => g.path.IndexOf(subPath, StringComparison.OrdinalIgnoreCase) >= 0)
                .ToArray();
            if (found.Length == 0)
            {
                string trimmed = subPath.Trim('/');
                string path = trimmed.StartsWith("Master", StringComparison.OrdinalIgnoreCase) ? trimmed : "Master/" + trimmed;
                AudioMixerGroup group = new AudioMixerGroup(path);
                groups.Add(group);
                found = new[] { group };
            }
            return found;
        }
    }

    public class AudioMixerGroup : Object
    {
        internal readonly string path;

        AudioMixerGroup()
        {
            path = "";
        }

        internal AudioMixerGroup(string path)
        {
            this.path = path;
            name = path.Substring(path.LastIndexOf('/') + 1);
        }
    }
}
