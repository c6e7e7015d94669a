// Stands in for the game server: its player store, kept in a file (the --state setting) so the players outlive a restart.
using System.IO;
using PELVAVIO.Shared.vLatest.SharedDataObjects;

namespace GameServer
{
    public partial class GameServerHost
    {
        /// <summary>
        /// The file the players are kept in, or null to keep them in memory only.
        /// </summary>
        public string StateFile;

        /// <summary>
        /// Writes every player the server holds: its social id, its token and, in 002's model, its
        /// data and its daily login calendar. Clans, leaderboards and unfetched messages stay in
        /// memory. The file is written beside and then moved over the old one, so a server stopped
        /// while writing leaves the last whole file.
        /// </summary>
        private void SaveState()
        {
            if (StateFile == null)
            {
                return;
            }
            using (var writer = new BinaryWriter(File.Create(StateFile + ".new")))
            {
                writer.Write(World.Players.Count);
                foreach (PlayerRecord record in World.Players.Values)
                {
                    writer.Write(record.SocialId);
                    writer.Write(record.Token ?? string.Empty);
                    WriteBytes(writer, Serializer.SerializeToBytes(record.Player.Data));
                    WriteBytes(writer, record.Calendar != null ? Serializer.SerializeToBytes(record.Calendar) : new byte[0]);
                }
            }
            File.Move(StateFile + ".new", StateFile, true);
        }

        /// <summary>
        /// Reads the players SaveState wrote, each made game data again by 003's
        /// CreatePlayerGameDataFromInstance; their tokens stay valid. No file: no players.
        /// </summary>
        public void LoadState()
        {
            if (StateFile == null || !File.Exists(StateFile))
            {
                return;
            }
            using (var reader = new BinaryReader(File.OpenRead(StateFile)))
            {
                for (int count = reader.ReadInt32(); count > 0; count--)
                {
                    var record = new PlayerRecord { SocialId = reader.ReadString(), Token = reader.ReadString() };
                    record.Player = Logic.ServerLogicPlayer.CreatePlayerGameDataFromInstance(Serializer.DeserializeFromBytes<PlayerSharedDataObject>(ReadBytes(reader)));
                    byte[] calendar = ReadBytes(reader);
                    record.Calendar = calendar.Length > 0 ? Serializer.DeserializeFromBytes<DailyLoginSharedDataObject>(calendar) : null;
                    World.Players[record.SocialId] = record;
                    World.PlayersByToken[record.Token] = record;
                }
            }
            Logger.ForceLog(GetType(), "Players read from " + StateFile + ": " + World.Players.Count);
        }

        private static void WriteBytes(BinaryWriter writer, byte[] bytes)
        {
            writer.Write(bytes.Length);
            writer.Write(bytes);
        }

        private static byte[] ReadBytes(BinaryReader reader)
        {
            return reader.ReadBytes(reader.ReadInt32());
        }
    }
}
