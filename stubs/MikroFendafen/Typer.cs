// Stand-in for the host's native MikroFendafen engine (part of Fendafen.dll's native half, see
// Fendafen/Module1*.cs, which stays outside the build): the native types that the managed
// half (xDraravoTable, DraravoTransaction, BaseDraravoTable) uses. Only the fields the managed half
// and this stand-in read are declared; sizes follow the native objects.
using System.Runtime.InteropServices;

/// <summary>
/// Native table object. Int_4 holds the engine's table handle (DraravoTransaction.Add reads it at
/// byte offset 4); it is an int handle into the stand-in's registry, never a pointer, so nothing is
/// truncated on 64-bit. Sbyte_12 is set to 1 once the table is closed.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 424)]
public struct CFendafenTabell
{
    [FieldOffset(0)] public int Int_0;
    [FieldOffset(4)] public int Int_4;
    [FieldOffset(8)] public int Int_8;
    [FieldOffset(12)] public sbyte Sbyte_12;
}

/// <summary>
/// Native transaction object of 0x19C bytes. Int_400 holds the engine's transaction handle (a
/// pointer to the lock table in the native engine), Byte_408 is 1 while the transaction runs.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 0x19C)]
public struct CTransaktion
{
    [FieldOffset(400)] public int Int_400;
    [FieldOffset(404)] public int Int_404;
    [FieldOffset(408)] public byte Byte_408;
}
