/*
 * Wraps the native uP2P library for networked play. A message is started with Channel.Make, filled
 * by chained Put calls and shipped with Send or SendToHost, while Lobby creates or joins rooms and
 * routes native events to game callbacks. Delegates handed to native code are kept in Lobby.trash
 * so the garbage collector can't reclaim them. One-shot callbacks queue their key in
 * trashToDelete, and Poll drops them only after the native poll has returned. The first use of a
 * BlitNet member runs the static constructor, which initialises the library through Lobby.Init.
 */
using System;
using System.Collections.Generic;
using System.Text;

public static class BlitNet
{
    /// <summary>
    /// DRM holds the result of libuP2P_liaison_init. Online becomes true only when a Create or Join
    /// callback reports success. enabled gates the native poll in Poll and is only assigned false
    /// in this class, so other code must set it.
    /// </summary>
    public static bool DRM, enabled, Online;

    public static Channel Sequential, Ordered;
    static BlitNet()
    {
        enabled = false;
        Online = false;

        // Both channels drive the same native packet builder and differ only in the id given to
        // libuP2P_mesh or send: 2 for Sequential and 1 for Ordered, which is the id
        // BroadcastOrderedByte also uses.
        Sequential = new Channel(2);
        Ordered = new Channel(1);

        Lobby.Init();
    }

    public class Channel
    {
        private int size = 0;
        private byte channelID;

        public Channel(byte cid)
        {
            channelID = cid;
        }

        public void Send()
        {
            // Oversized packets throw instead of being split: a 200-byte Put followed by a 60-byte
            // Put totals 260 and fails here.
            if (size > 254) throw new Exception("Buffer Overflow When Sending Data, Packet Fragmenting NYI");

            uP2P.libuP2P_mesh(channelID, false);
        }

        public void SendToHost()
        {
            if (size > 254) throw new Exception("Buffer Overflow When Sending Data, Packet Fragmenting NYI");

            uP2P.send(channelID, uP2P.host(), IntPtr.Zero);
        }

        /// <summary>
        /// Resets size along with the native packet. Put never starts a packet itself, so each
        /// message needs Make before its first Put, as in Make().Put(a).Put(b).Send().
        /// </summary>
        public Channel Make()
        {
            uP2P.make();
            size = 0;

            return this;
        }

        public Channel Put(params byte[] data)
        {
            size += data.Length;

            uP2P.data(data, 0, (ushort)data.Length);

            return this;
        }

        public Channel Put(sbyte data) { return Put(new byte[] { (byte)data }); }
        public Channel Put(bool data) { return Put(BitConverter.GetBytes(data)); }
        public Channel Put(char data) { return Put(BitConverter.GetBytes(data)); }
        public Channel Put(short data) { return Put(BitConverter.GetBytes(data)); }
        public Channel Put(ushort data) { return Put(BitConverter.GetBytes(data)); }
        public Channel Put(int data) { return Put(BitConverter.GetBytes(data)); }
        public Channel Put(uint data) { return Put(BitConverter.GetBytes(data)); }
        public Channel Put(long data) { return Put(BitConverter.GetBytes(data)); }
        public Channel Put(ulong data) { return Put(BitConverter.GetBytes(data)); }
        public Channel Put(float data) { return Put(BitConverter.GetBytes(data)); }
        public Channel Put(double data) { return Put(BitConverter.GetBytes(data)); }
        /// <summary>
        /// Writes a one-byte length and then the UTF-8 bytes, the layout ReadUTF8 reads back;
        /// "héllo" is 6 UTF-8 bytes, so a prefix of 6 comes before them.
        /// </summary>
        public Channel Put(string data)
        {
            byte[] utf8 = Encoding.UTF8.GetBytes(data);

            return Put(new byte[] { (byte)utf8.Length }).Put(utf8);
        }
    }

    public static string ReadUTF8(this System.IO.BinaryReader r)
    {
        byte length = r.ReadByte();

        return Encoding.UTF8.GetString(r.ReadBytes(length));
    }

    public static Dictionary<K, V> ShallowCopy<K, V>(this Dictionary<K, V> original)
    {
        Dictionary<K, V> copy = new Dictionary<K, V>();

        foreach (KeyValuePair<K, V> entry in original)
            copy.Add(entry.Key, entry.Value);

        return copy;
    }

    public static void Poll(float deltaTime, bool recv = true, bool send = true)
    {
        if (enabled) uP2P.libuP2P_liaison_poll(deltaTime, recv, send);

        for (int i = 0; i < Lobby.trashToDelete.Count; i++)
            Lobby.trash.Remove(Lobby.trashToDelete[i]);

        Lobby.trashToDelete.Clear();
    }

    public static void Reset()
    {
        Lobby.part = 0;
        Lobby.gpadr.Clear();

        DRM = uP2P.libuP2P_liaison_init();

        Online = false;
        Lobby.IsMaster = true;

        Lobby.ResetPart();
    }
    
    public static class Lobby
    {
        private static ulong cbno = 0;
        /// <summary>
        /// Delegates passed to native code, keyed by cbno. Entries added by Hook are never removed,
        /// while Create and Join entries leave through trashToDelete.
        /// </summary>
        public static Dictionary<ulong, object> trash = new Dictionary<ulong, object>();
        public static List<ulong> trashToDelete = new List<ulong>();
        /// <summary>
        /// Pad keys requested through RequestGamepad that native event 4 has not yet answered. A
        /// key can't be requested again until that event arrives or Reset clears the set.
        /// </summary>
        internal static HashSet<int> gpadr = new HashSet<int>();
        internal static ushort part = 0;

        public static bool IsMaster = true;
        public static void BroadcastOrderedByte(byte b)
        {
            uP2P.make();
            uP2P.data(new byte[] { b }, 0, 1);
            uP2P.libuP2P_mesh(1, false);
        }

        private static T AddnForget<T>(T whatever)
        {
            trash.Add(++cbno, whatever);

            return whatever;
        }

        /// <summary>
        /// Registers handlers for native events 2 to 6, all in the libuP2P_call_func shape. For
        /// event 2 the pointer and length frame the received bytes, for 3 the size argument carries
        /// the room id, and for 4 and 5 the pointer carries the local pad index while the size
        /// carries the gpad value.
        /// </summary>
        public static unsafe void Hook(System.Action<ulong> forceJoin, System.Func<ulong, System.IO.BinaryReader, uint> message, System.Action<ulong, sbyte, ulong> take, System.Action<ulong> drop, System.Action<ulong, System.IO.BinaryReader> voice)
        {
            uP2P.hook(2, AddnForget<uP2P.libuP2P_call_func>(delegate (IntPtr payload, IntPtr pointer, ulong length, ref ulong author)
            {
                return message(author, new System.IO.BinaryReader(new System.IO.UnmanagedMemoryStream((byte*)pointer, (long)length)));
            }), IntPtr.Zero);
            uP2P.hook(3, AddnForget<uP2P.libuP2P_call_func>(delegate (IntPtr payload, IntPtr pointer, ulong roomId, ref ulong zero)
            {
                forceJoin(roomId);
                return 0UL;
            }), IntPtr.Zero);
            uP2P.hook(4, AddnForget<uP2P.libuP2P_call_func>(delegate (IntPtr payload, IntPtr ppad, ulong gpad, ref ulong author)
            {
                // The pad index arrives in the pointer argument. Clearing it lets RequestGamepad
                // ask for that pad again, and take receives it narrowed to sbyte.
                if (gpadr.Contains((int)ppad))
                    gpadr.Remove((int)ppad);

                take(gpad, (sbyte)(int)ppad, author);

                return 0UL;
            }), IntPtr.Zero);
            uP2P.hook(5, AddnForget<uP2P.libuP2P_call_func>(delegate (IntPtr payload, IntPtr ppad, ulong gpad, ref ulong author)
            {
                drop(gpad);
                return 0UL;
            }), IntPtr.Zero);
            uP2P.hook(6, AddnForget<uP2P.libuP2P_call_func>(delegate (IntPtr payload, IntPtr pointer, ulong length, ref ulong author)
            {
                return 0UL;
            }), IntPtr.Zero);
        }
        public static void MaxPlayers(ulong maxPlayers)
        {
            uP2P.fake(maxPlayers);
        }

        public static void Init()
        {
            DRM = uP2P.libuP2P_liaison_init();
            Online = false;
        }

        public static void DropGamepad(ulong gpad)
        {
            uP2P.drop(gpad);
        }

        /// <summary>
        /// The completion delegate is stored before the native call so it stays reachable until it
        /// fires. Success makes this peer the online master, and the delegate then queues its own
        /// removal for Poll. The length passed is the name's character count.
        /// </summary>
        public static void Create(string lobbyName, byte maxPlayers, bool hidden, Action<bool> callback)
        {
            ulong id = ++cbno;
            uP2P.libuP2P_bool_func b;
            trash.Add(id, b = delegate (IntPtr e, bool ok)
            {
                if (ok)
                {
                    Online = true;
                    IsMaster = true;
                }

                callback(ok);
                trashToDelete.Add(id);
            });
            uP2P.libuP2P_liaison_make(lobbyName, (byte)lobbyName.Length, maxPlayers, hidden, b, IntPtr.Zero);
        }

        public static void Invite(int playerIndex)
        {
            uP2P.libuP2P_liaison_lure((byte)playerIndex);
        }

        public static void RequestGamepad(byte key)
        {
            if (!gpadr.Contains(key))
            {
                gpadr.Add(key);

                uP2P.take(key);
            }
        }

        public static void Hide(bool hide)
        {
            uP2P.hide(hide);
        }

        public static void Join(ulong room, Action<bool> callback)
        {
            ulong id = ++cbno;
            uP2P.libuP2P_bool_func b;
            trash.Add(id, b = delegate (IntPtr e, bool ok)
            {
                if (ok)
                {
                    Online = true;
                    IsMaster = false;
                }

                callback(ok);
                trashToDelete.Add(id);
            });
            uP2P.libuP2P_liaison_join(room, b, IntPtr.Zero);
        }

        public static bool Disconnected(byte playerIndex)
        {
            return uP2P.dced(uP2P.peer(playerIndex));
        }

        private static unsafe ulong fetch(IntPtr pointer, int offset)
        {
            return (ulong)*((long*)pointer.ToPointer() + offset);
        }

        /// <summary>
        /// Walks the array from uP2P.list up to its first zero entry: two non-zero entries followed
        /// by 0 give 2, and a null pointer gives 0.
        /// </summary>
        public static int getNumPeers()
        {
            IntPtr p = uP2P.list();

            if (p != IntPtr.Zero)
                for (int i = 0; ; i++)
                    if (fetch(p, i) == 0UL)
                        return i;

            return 0;
        }

        /// <summary>
        /// The ushort cast wraps 65535 to 0. The send-only poll that follows reaches the native
        /// side only when enabled, and it also empties trashToDelete.
        /// </summary>
        public static void AdvancePart()
        {
            uP2P.part((ushort)(uP2P.part_get() + 1));

            Poll(0.01f, false, true);
        }

        public static void ResetPart()
        {
            uP2P.part(0);

            Poll(0.01f, false, true);
        }
    }
}
