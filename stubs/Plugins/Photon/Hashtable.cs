// Stand-in for ExitGames.Client.Photon.Hashtable (Photon's client library): a Dictionary<object, object>
// whose indexer gives null for a missing key, as Photon's own does.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get
            {
                object value;
                TryGetValue(key, out value);
                return value;
            }
            set { base[key] = value; }
        }
    }
}
