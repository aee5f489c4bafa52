/*
 * Declares the managed entry points into the native uP2P.dll and the callback shapes it calls back
 * into, all using the Cdecl convention. Most short C# names are bound to longer exports through
 * EntryPoint, while the libuP2P_liaison_* methods and libuP2P_mesh are bound by their own names.
 * Booleans crossing the boundary are mostly marshalled as single bytes. The info accessors read
 * fixed offsets from a block that the library returns.
 */
using System;
using System.Runtime.InteropServices;

public static class uP2P
{
    /// <summary>
    /// Completion callback for the liaison make, join and fast calls. I1 makes ok a one-byte value
    /// instead of the default four-byte BOOL. Instances must stay referenced while native code can
    /// still call them, which is why BlitNet keeps them in Lobby.trash.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void libuP2P_bool_func(IntPtr payload, [MarshalAs(UnmanagedType.I1)] bool ok);

	/// <summary>
	/// Shape shared by every hook event. Buffer and size arrive as raw values whose meaning depends
	/// on the event id, author comes by reference, and the ulong result goes back to the native
	/// caller.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate ulong libuP2P_call_func(IntPtr payload, IntPtr buffer, ulong size, ref ulong author);

	/// <summary>
	/// The name arrives with a separate byte length, the same pairing libuP2P_liaison_make uses
	/// when sending a name.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void libuP2P_room_func(IntPtr payload, ulong room, byte currentPlayers, byte maxPlayers, string name, byte length);

    /// <summary>
    /// host's result is what Channel.SendToHost passes as the peer argument of send.
    /// </summary>
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_call", CallingConvention = CallingConvention.Cdecl)] public static extern ulong call();
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_self", CallingConvention = CallingConvention.Cdecl)] public static extern ulong self();
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_host", CallingConvention = CallingConvention.Cdecl)] public static extern ulong host();
    /// <summary>
    /// Returns a pointer to 64-bit values ended by a zero entry, the layout Lobby.getNumPeers
    /// walks, or a null pointer.
    /// </summary>
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_list", CallingConvention = CallingConvention.Cdecl)] public static extern IntPtr list();
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_fcnt", CallingConvention = CallingConvention.Cdecl)] public static extern uint fcnt();
    /// <summary>
    /// make starts a packet, data passes count bytes of the array beginning at start, and send or
    /// libuP2P_mesh ship it; Channel calls them in that order.
    /// </summary>
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_make", CallingConvention = CallingConvention.Cdecl)] internal static extern void make();
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_data", CallingConvention = CallingConvention.Cdecl)] internal static extern void data(byte[] data, uint start, ushort count);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_send", CallingConvention = CallingConvention.Cdecl)] internal static extern void send(byte mode, ulong peer, IntPtr cpp_nullptr);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_poll", CallingConvention = CallingConvention.Cdecl)] internal static extern void poll(float delta, [MarshalAs(UnmanagedType.I1)] bool read, [MarshalAs(UnmanagedType.I1)] bool send);
    /// <summary>
    /// The library keeps callback and calls it later, so the delegate must outlive this call;
    /// Lobby.Hook ensures that through AddnForget.
    /// </summary>
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_hook", CallingConvention = CallingConvention.Cdecl)] internal static extern void hook(byte eventid, libuP2P_call_func callback, IntPtr data);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_drop", CallingConvention = CallingConvention.Cdecl)] internal static extern void drop(ulong gpid);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_fake", CallingConvention = CallingConvention.Cdecl)] internal static extern void fake(ulong maxPlayers);
    /// <summary>
    /// Lobby.RequestGamepad guards take so that each key is requested once until event 4 clears it.
    /// </summary>
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_take", CallingConvention = CallingConvention.Cdecl)] internal static extern void take(byte key);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_peer", CallingConvention = CallingConvention.Cdecl)] public static extern ulong peer(ulong gpad);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_kick", CallingConvention = CallingConvention.Cdecl)] public static extern void kick(ulong peer);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_tout", CallingConvention = CallingConvention.Cdecl)] [return: MarshalAs(UnmanagedType.I1)] internal static extern bool tout(float seconds);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_sync_read", CallingConvention = CallingConvention.Cdecl)] [return: MarshalAs(UnmanagedType.I1)] public static extern bool sync_read(byte id);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_sync_send", CallingConvention = CallingConvention.Cdecl)] public static extern void sync_send(byte id);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_sync_zero", CallingConvention = CallingConvention.Cdecl)] public static extern void sync_zero(byte id);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_hide", CallingConvention = CallingConvention.Cdecl)] internal static extern void hide([MarshalAs(UnmanagedType.I1)] bool block);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_dced", CallingConvention = CallingConvention.Cdecl)] [return: MarshalAs(UnmanagedType.I1)] internal static extern bool dced(ulong peer);
    /// <summary>
    /// part sets and part_get reads the native part counter as a ushort; Lobby.AdvancePart writes
    /// back the value read plus one.
    /// </summary>
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_part", CallingConvention = CallingConvention.Cdecl)] internal static extern void part(ushort part);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_part_read", CallingConvention = CallingConvention.Cdecl)] internal static extern ushort part_get();
    /// <summary>
    /// Only the accessors below read this block, each calling info() again.
    /// </summary>
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_info", CallingConvention = CallingConvention.Cdecl)] private static extern IntPtr info();
	
    [DllImport("uP2P.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void libuP2P_liaison_lure(byte gpad);
    [DllImport("uP2P.dll", CallingConvention = CallingConvention.Cdecl)] public static extern void libuP2P_liaison_exit();
    [DllImport("uP2P.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void libuP2P_liaison_poll(float delta, [MarshalAs(UnmanagedType.I1)] bool read, [MarshalAs(UnmanagedType.I1)] bool send);
    [DllImport("uP2P.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void libuP2P_liaison_fast(libuP2P_bool_func fb, IntPtr db);
    [DllImport("uP2P.dll", CallingConvention = CallingConvention.Cdecl)] [return: MarshalAs(UnmanagedType.I1)] internal static extern bool libuP2P_liaison_auth(ulong peer);
    /// <summary>
    /// Its result is stored in BlitNet.DRM by both Lobby.Init and BlitNet.Reset.
    /// </summary>
    [DllImport("uP2P.dll", CallingConvention = CallingConvention.Cdecl)] [return: MarshalAs(UnmanagedType.I1)] internal static extern bool libuP2P_liaison_init();
    [DllImport("uP2P.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void libuP2P_liaison_make(string name, byte length, byte maxPlayers, bool hidden, libuP2P_bool_func bf, IntPtr bd);
    [DllImport("uP2P.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void libuP2P_liaison_join(ulong room, libuP2P_bool_func fb, IntPtr db);
    [DllImport("uP2P.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void libuP2P_liaison_quit();
    /// <summary>
    /// b is the channel id used by Channel.Send and BroadcastOrderedByte, and both pass self as
    /// false.
    /// </summary>
    [DllImport("uP2P.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void libuP2P_mesh(byte b, [MarshalAs(UnmanagedType.I1)] bool self);
	
	/// <summary>
	/// Stat setters come in int and float forms of each operation, chosen only by export name;
	/// stat_save takes no arguments.
	/// </summary>
	[DllImport("uP2P.dll", EntryPoint = "libuP2P_persona_rich", CallingConvention = CallingConvention.Cdecl)]	public static extern void rich(string key, string presence);
	[DllImport("uP2P.dll", EntryPoint = "libuP2P_persona_name", CallingConvention = CallingConvention.Cdecl)]	public static extern string name(ulong id);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_persona_irep", CallingConvention = CallingConvention.Cdecl)]	public static extern void stat_irep(string stat, int v);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_persona_imax", CallingConvention = CallingConvention.Cdecl)] public static extern void stat_imax(string stat, int v);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_persona_iadd", CallingConvention = CallingConvention.Cdecl)] public static extern void stat_iadd(string stat, int v);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_persona_frep", CallingConvention = CallingConvention.Cdecl)] public static extern void stat_frep(string stat, float v);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_persona_fmax", CallingConvention = CallingConvention.Cdecl)] public static extern void stat_fmax(string stat, float v);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_persona_fadd", CallingConvention = CallingConvention.Cdecl)] public static extern void stat_fadd(string stat, float v);
    [DllImport("uP2P.dll", EntryPoint = "libuP2P_persona_save", CallingConvention = CallingConvention.Cdecl)] public static extern void stat_save();
	
    /// <summary>
    /// Each accessor reads one uint at a fixed byte offset, from 0 for rTxB in steps of 4 up to 24
    /// for rHrB, so the block spans at least 28 bytes.
    /// </summary>
    public static unsafe uint rTxB() { return *((uint*)info().ToPointer()); }
    public static unsafe uint cTxB() { return *((uint*)((byte*)info().ToPointer() + 4)); }
    public static unsafe uint rRxB() { return *((uint*)((byte*)info().ToPointer() + 8)); }
    public static unsafe uint cRxB() { return *((uint*)((byte*)info().ToPointer() + 12)); }
    public static unsafe uint rDxB() { return *((uint*)((byte*)info().ToPointer() + 16)); }
    public static unsafe uint rHsB() { return *((uint*)((byte*)info().ToPointer() + 20)); }
    public static unsafe uint rHrB() { return *((uint*)((byte*)info().ToPointer() + 24)); }
	
    /// <summary>
    /// Win32 key-state query from user32.dll taking a virtual-key code, which ties this class to
    /// Windows.
    /// </summary>
    [DllImport("user32.dll")]
    public static extern short GetAsyncKeyState(int vkey);
}
