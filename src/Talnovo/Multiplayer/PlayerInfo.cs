/*
 * Links a Photon player to the asset id and asset it controls, with a null-tolerant debug string.
 */
namespace Talnovo.Multiplayer
{
    public class PlayerInfo
    {
        public PhotonPlayer photonPlayer { get; set; }
        public int assetID { get; set; }
        public X_FractionAsset asset { get; set; }

        public override string ToString() {
            return $"Player {photonPlayer?.NickName} ({photonPlayer?.ID}), Asset: {asset?.assetName} ({assetID}), owner: {asset?.networking?.owner?.ID}";
        }
    }
}
