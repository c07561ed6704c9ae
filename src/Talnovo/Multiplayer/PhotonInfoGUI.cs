/*
 * Draws optional IMGUI debug overlays, each switched by a serialized flag: connection status at
 * the top right, the player list at the top left, labels over every networked fraction asset, and
 * memory figures at the screen center. Everything, including text and styles, is rebuilt on each
 * OnGUI call.
 */
using UnityEngine;
using UnityEngine.Profiling;
using Object = UnityEngine.Object;

namespace Talnovo.Multiplayer
{
    public class PhotonInfoGUI: MonoBehaviour
    {
        [SerializeField] bool drawConnectionInfo;
        [SerializeField] bool drawPlayerInfo;
        [SerializeField] bool drawAssetInfo;
        [SerializeField] bool drawRAMInfo;
        void OnGUI() {
            DrawAssets();
            DrawConnection();
            DrawPlayers();
            DrawRAM();
        }

        void DrawConnection() {
            if (!drawConnectionInfo) return;
            string text = PhotonConnect.GetConnectionInfoText();
            // A 300-pixel-wide box placed against the right edge of the screen.
            Rect rect = new Rect {position = new Vector2(Screen.width - 300, 0f), size = new Vector2(300f, 200f)};
            GUIStyle style = new GUIStyle();
            style.normal.textColor = Color.green;
            style.alignment = TextAnchor.UpperRight;
            GUI.Label(rect, text, style);
        }

        void DrawPlayers() {
            if (!drawPlayerInfo) return;
            // The player list is read only after PhotonClient is initialized.
            if (!PhotonClient.IsInit) return;
            Rect rect = new Rect {position = new Vector2(0f, 0f), size = new Vector2(800f, 1000f)};
            GUIStyle style = new GUIStyle();
            style.normal.textColor = Color.magenta;
            string text = string.Empty;
            foreach (PlayerInfo player in PhotonPlayers.playerInfos) {
                // Each PlayerInfo gets its own line through its ToString, so the text starts with
                // a newline.
                text += System.Environment.NewLine + player;
            }
            
            GUI.Label(rect, text, style);
        }

        void DrawAssets() {
            if (!drawAssetInfo) return;

            foreach (X_FractionAsset asset in Game.game.assets.fractionAssets) {

                bool hasNetworking = asset.networking != null;
                // only draw label for assets with networking component
                if (!hasNetworking) continue;

                Vector3 worldPos = Game.game.controls.cameras.activeCamera.WorldToScreenPoint(asset.transform.position);
                // WorldToScreenPoint puts the origin at the bottom left and GUI at the top left,
                // so y is flipped: with a height of 1080, y 100 becomes 980.
                worldPos.y = Screen.height - worldPos.y;

                string text = $"{asset.assetName}, networking: {hasNetworking}";

                // When networking reports IsPlayer, the owner's player ID is shown; otherwise the
                // label says "master".
                bool notMaster = asset.networking?.IsPlayer == true;

                text += $"{System.Environment.NewLine}pViewID: {asset.networking?.viewID}, owner: {(notMaster ? $"{asset.networking?.owner?.ID}" : "master")}, IsPlayer: {asset.networking?.syncOwnership?.isPlayer}";

                text += $"{System.Environment.NewLine}ASSET ID:  {asset.id}";

                // A 200 by 100 box centered on the asset's screen point.
                Rect rect = new Rect {position = new Vector2(worldPos.x - 100f, worldPos.y - 50f), size = new Vector2(200f, 100f)};
                GUIStyle style = new GUIStyle();
                style.normal.textColor = Color.white;
                style.alignment = TextAnchor.MiddleCenter;
                GUI.Label(rect, text, style);
            }
        }

        void DrawRAM() {
            if (!drawRAMInfo) return;
            Rect rect = new Rect { position = new Vector2(Game.game.gui.screenCenter.position.x - 250f, Game.game.gui.screenCenter.position.y - 250f), size = new Vector2(500f, 500f) };
            GUIStyle style = new GUIStyle
            {
                normal = { textColor = Color.magenta },
                alignment = TextAnchor.MiddleCenter,
                fontSize = 19
            };
            // Dividing by 1048576 turns bytes into whole MiB by integer division; Unity already
            // reports device memory in megabytes.
            string text = $"Allocated Memory: {Profiler.GetTotalAllocatedMemoryLong() / 1048576}{System.Environment.NewLine}" +
                          $"Reserved Memory: {Profiler.GetTotalReservedMemoryLong() / 1048576}{System.Environment.NewLine}" +
                          $"Unused Memory: {Profiler.GetTotalUnusedReservedMemoryLong() / 1048576}{System.Environment.NewLine}" +
                          $"Device Memory: {SystemInfo.systemMemorySize}";
            GUI.Label(rect, text, style);
        }
    }
}
