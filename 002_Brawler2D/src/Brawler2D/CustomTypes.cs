/*
 * Extension helpers that write projectiles, damage records, vectors, packed flags and one-byte
 * quantized values onto a Channel, and BinaryReader methods that read them back. Each writer
 * chains Put calls and returns the channel, and its reader must consume the same fields in exactly
 * the same order, so a change on one side needs the matching change on the other. Flags travel
 * eight to a byte with bit i holding flag i. A player class travels as one byte holding the player
 * index plus one, with zero meaning none.
 */
using System;
using System.Linq;
using JalmeVik;
using System.IO;
using SpriteSystem2;
using static BlitNet;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
	public static class CustomTypes
	{
        /// <summary>
        /// Uses the "N" numeric format, so the output includes group separators and follows the
        /// current culture; for example, ToFixed(2, 1234.5f) gives "1,234.50" under an English
        /// culture.
        /// </summary>
        public static string ToFixed(int decimals, float n)
        {
            return n.ToString("N" + decimals);
        }
        /// <summary>
        /// Writes, in order: Speed, Rotation, Scale, Heading, shadowOffset, the sprite's library
        /// index as a ushort, and one flag byte whose top three bits are always false;
        /// ReadAndApplyProjectile reads these fields in the same order.
        /// </summary>
        public static Channel Put(this Channel channel, ProjectileObj projectile)
        {
            return channel.Put(projectile.Speed).Put(projectile.Rotation).Put(projectile.Scale).Put(projectile.Heading).Put(projectile.shadowOffset).Put((ushort)SpriteLibrary.GetIndexFromSpriteName(projectile.spriteName)).Put(new byte[] {PackBools(projectile.destroyOnAnimationEnd,
                       projectile.destroysOnCollision,
                      projectile.collidesWithCollHullTerrainBox,
                      projectile.collidesWithCharacterTerrainBox,
                      projectile.hasShadow,
                      false, false, false)});
        }
        /// <summary>
        /// The owner byte comes from the projectile's SourceObj when d is a projectile and from d
        /// itself otherwise, and it is nonzero only when that object is a PlayerClassObj. The field
        /// order after it must match ReadDamageObj.
        /// </summary>
        public static Channel Put(this Channel channel, IDamageObj d)
        {
            var source = d is ProjectileObj ? (object)(d as ProjectileObj).SourceObj : d;
            var poc = source as PlayerClassObj;

            return channel.PutClassNullableID(poc).Put(d.knockdownStr).Put(d.stunStr).Put(d.aggroRaise).Put(d.damage).Put(d.givenStatusEffectDuration).
                Put(d.knockdownDistanceMod).Put(d.knockdownSpeedMod).Put(d.X).
                Put(d.Y).Put(d.Layer).Put(new byte[]{(byte)d.givenStatusEffect}).

                // BOOLS.
                Put(d.canStun,
                d.canHitDowned,
                d.canHitAir,
                d.forceKnockdown,
                d.checkForSameTypes,
                false,false,false);
        }
        /// <summary>
        /// Overwrites the fields of an existing projectile rather than creating one, and ignores
        /// the three unused high bits of the flag byte.
        /// </summary>
        public static void ReadAndApplyProjectile(this BinaryReader reader, ProjectileObj projectile)
        {
            projectile.Speed = reader.ReadSingle();
            projectile.Rotation = reader.ReadSingle();
            projectile.Scale = reader.ReadVector2();
            projectile.Heading = reader.ReadVector2();
            projectile.shadowOffset = reader.ReadVector2();
            projectile.spriteName = SpriteLibrary.GetSpriteNameFromIndex(reader.ReadUInt16());

            var bools = UnPackBools(reader.ReadByte());

            projectile.destroyOnAnimationEnd = bools[0];
            projectile.destroysOnCollision = bools[1];
            projectile.collidesWithCollHullTerrainBox = bools[2];
            projectile.collidesWithCharacterTerrainBox = bools[3];
            projectile.hasShadow = bools[4];
        }
        /// <summary>
        /// A plain holder for a damage record decoded from the stream, with the sending player's
        /// class in place of the source object.
        /// </summary>
        public class NDamageObj: IDamageObj
        {
            public int knockdownStr { get; set; }
            public int stunStr { get; set; }
            public int aggroRaise { get; set; }
            public float damage { get; set; }
            public float givenStatusEffectDuration { get; set; }
            public float knockdownDistanceMod { get; set; }
            public float knockdownSpeedMod { get; set; }
            public float X { get; set; }
            public float Y { get; set; }
            public float Layer { get; set; }
            public StatusEffect givenStatusEffect { get; set; }
            public bool canStun { get; set; }
            public bool canHitDowned { get; set; }
            public bool canHitAir { get; set; }
            public bool forceKnockdown { get; set; }
            public bool checkForSameTypes { get; set; }
            public PlayerClassObj playerClassObj { get; set; }
        }
        /// <summary>
        /// Reads the owner byte first, then the three ints, the seven floats, the status-effect
        /// byte and the flag byte, mirroring Put(Channel, IDamageObj).
        /// </summary>
        public static NDamageObj ReadDamageObj(this BinaryReader reader)
        {
            var d = new NDamageObj();

            d.playerClassObj = reader.ReadPlayerClassObj();
            d.knockdownStr = reader.ReadInt32();
            d.stunStr = reader.ReadInt32();
            d.aggroRaise = reader.ReadInt32();
            d.damage = reader.ReadSingle();
            d.givenStatusEffectDuration = reader.ReadSingle();
            d.knockdownDistanceMod = reader.ReadSingle();
            d.knockdownSpeedMod = reader.ReadSingle();
            d.X = reader.ReadSingle();
            d.Y = reader.ReadSingle();
            d.Layer = reader.ReadSingle();
           d.givenStatusEffect = (StatusEffect)reader.ReadByte();
            var bools = UnPackBools(reader.ReadByte());

            d.canStun = bools[0];
            d.canHitDowned = bools[1];
            d.canHitAir = bools[2];
            d.forceKnockdown = bools[3];
            d.checkForSameTypes = bools[4];
            return d;
            
        }
        public static Channel Put(this Channel channel, Vector2 vector2)
        {
            return channel.Put(vector2.X).Put(vector2.Y);
        }
        public static Vector2 ReadVector2(this BinaryReader reader)
        {
            var x = reader.ReadSingle();
            var y = reader.ReadSingle();
            return new Vector2(x, y);
        }
        /// <summary>
        /// Puts bN[i] into bit i. The array needs at least eight elements, and any beyond the
        /// eighth are ignored; for example, true, false, true followed by five falses packs to 5.
        /// </summary>
        public static byte PackBools(params bool[] bN)
        {
            byte a = 0;
            a |= (byte)(bN[0] ? 1 : 0);
            a |= (byte)((bN[1] ? 1 : 0) << 1);
            a |= (byte)((bN[2] ? 1 : 0) << 2);
            a |= (byte)((bN[3] ? 1 : 0) << 3);
            a |= (byte)((bN[4] ? 1 : 0) << 4);
            a |= (byte)((bN[5] ? 1 : 0) << 5);
            a |= (byte)((bN[6] ? 1 : 0) << 6);
            a |= (byte)((bN[7] ? 1 : 0) << 7);
            return a;
        }
        /// <summary>
        /// Returns an array that always has eight elements, with element i taken from bit i.
        /// </summary>
        public static bool[] UnPackBools(byte b)
        {
            bool[] b0 = new bool[8];
            for (int i = 0; i < 8; i++)
            {
                b0[i] = (b & (1 << i)) != 0;
            }
            return b0;
        }
        public static void Write(this BinaryWriter w, Vector2 v)
        {
            w.Write(v.X);
            w.Write(v.Y);
        }
        /// <summary>
        /// Uses the same bit layout as UnPackBools but fills out variables, so no array is
        /// allocated.
        /// </summary>
        public static void ReadBools(byte b, out bool b0, out bool b1, out bool b2, out bool b3, out bool b4, out bool b5, out bool b6, out bool b7)
        {
            b0 = (b & 1) != 0;b1 = (b & 2) != 0;b2 = (b & 4) != 0;b3 = (b & 8) != 0;b4 = (b & 16) != 0;b5 = (b & 32) != 0;b6 = (b & 64) != 0;b7 = (b & 128) != 0;
        }
        /// <summary>
        /// f2q clamps (mapper - min) / range to 0..1 and truncates its product with 255, so f2q(5,
        /// 0, 10) gives 127, and q2f(127, 0, 10) decodes it to about 4.98. v2q maps Atan2(X, Y)
        /// divided by 3.1416 from about -1..1 into 0.25..0.75, so encoded directions fall roughly
        /// between 63 and 191.
        /// </summary>
        public static byte f2q(float mapper, float min, float range){return (byte)(Math.Max(0f, Math.Min(1f, (mapper - min) / (range))) * 255f);}public static float q2f(byte mapper, float min, float range){return min + mapper * (range / 255f);}public static byte v2q(Vector2 v){v = Vector2.Normalize(v);return f2q(((float)Math.Atan2(v.X, v.Y) / 3.1416f + 2f) / 4f, 0f, 1f);}
        /// <summary>
        /// Sin feeds X and Cos feeds Y to invert Atan2(X, Y). For example, direction (0, 1) encodes
        /// to 127, which decodes to about -0.0246 radians, or roughly (-0.025, 1.0).
        /// </summary>
        public static Vector2 q2v(byte q){var o = (q2f(q, 0f, 1f) * 4f - 2f) * 3.1416f;return new Vector2((float)Math.Sin(o), (float)Math.Cos(o));}
        /// <summary>
        /// Sends one byte, so the reader must call ReadQuarter with the same min and range to get
        /// the value back.
        /// </summary>
        public static Channel PutQuarter(this Channel channel, float mapper, float min, float range){return channel.Put(new byte[]{f2q(mapper,min,range)});}
        public static Channel PutAngle(this Channel channel, Vector2 angle){return channel.Put(new byte[]{v2q(angle)});}
        public static float ReadQuarter(this BinaryReader reader, float min, float range){return q2f(reader.ReadByte(), min, range);}
        public static Vector2 ReadAngle(this BinaryReader reader){return q2v(reader.ReadByte());}
        /// <summary>
        /// Packs eight flags into one byte with PackBools, and the reader splits them with the
        /// out-parameter ReadBools or UnPackBools.
        /// </summary>
        public static Channel Put(this Channel channel, bool b0, bool b1, bool b2, bool b3, bool b4, bool b5, bool b6, bool b7){return channel.Put(new byte[]{PackBools(b0, b1, b2, b3, b4, b5, b6, b7)});}
        public static void ReadBools(this BinaryReader reader, out bool b0, out bool b1, out bool b2, out bool b3, out bool b4, out bool b5, out bool b6, out bool b7){ReadBools(reader.ReadByte(), out b0, out b1, out b2, out b3, out b4, out b5, out b6, out b7);}

        /// <summary>
        /// Any value that is not a PlayerClassObj, null included, is written as 0.
        /// ReadPlayerClassObj subtracts one to recover the index.
        /// </summary>
        public static Channel PutClassNullableID<T>(this Channel channel, T c)
        {
            return channel.Put(new byte[]{(byte)((c is PlayerClassObj) ? ((c as PlayerClassObj).player.playerIndex + 1) : 0)});
        }
        /// <summary>
        /// The player id uses the low three bits and whatever is shifted into the upper five, so
        /// only whatever values from 0 to 31 survive the byte cast. For example, player index 2
        /// with whatever 1 gives 3 + 8 = 11.
        /// </summary>
        public static Channel PutClassNullableIDWithBit<T>(this Channel channel, T c, byte whatever)
        {
            return channel.Put(
                new byte[]{ (byte)(((c is PlayerClassObj ? (c as PlayerClassObj).player.playerIndex + 1 : 0)) + (whatever << 3))
                })
            ;
        }
        /// <summary>
        /// Splits the byte back apart, so 11 yields whatever 1 and id 3, which is player index 2.
        /// </summary>
        public static PlayerClassObj ReadPlayerClassObjWithBit(this BinaryReader reader, out byte whatever)
        {
            var b = reader.ReadByte();
            whatever = (byte)(b >> 3);
            b &= 7;
            if (b != 0) return Net.GetPlayer((byte)(b - 1)).currentPlayerClass;
            return null;
        }
        /// <summary>
        /// Reads a two-byte enemy id and passes the result of looking it up through Net.GuardNull.
        /// </summary>
        public static EnemyObj ReadEnemyObj(this BinaryReader reader)
        {
            return Net.GuardNull(EnemyObj.GetEnemy(reader.ReadUInt16()));
        }
        /// <summary>
        /// A 0 yields null; any other byte selects the current class of the player at index b - 1.
        /// </summary>
        public static PlayerClassObj ReadPlayerClassObj(this BinaryReader reader)
        {
            var b = reader.ReadByte();
            if (b != 0) return Net.GetPlayer((byte)(b - 1)).currentPlayerClass;
            return null;
        }
	}
}
