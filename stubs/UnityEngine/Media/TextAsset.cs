// Stand-in for the engine's TextAsset (UnityEngine): the text of a data file the game ships in a
// Resources folder, read from Resources/ beside the program.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal string content = "";

        public string text
        {
            get { return content; }
        }
    }
}
