// Stand-in for Anti-Cheat Toolkit (CodeStage.AntiCheat): int and float values kept XOR-ed with a key beside them.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Unlike Anti-Cheat Toolkit's obscured types, this stub keeps no fake copy of the value and
    /// reports no cheating; it only stores the value XOR-ed with a random key.
    /// </summary>
    [Serializable]
    public struct ObscuredInt
    {
        public int hiddenValue;
        public int cryptoKey;

        public ObscuredInt(int value)
        {
            cryptoKey = Random.Shared.Next();
            hiddenValue = value ^ cryptoKey;
        }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.hiddenValue ^ value.cryptoKey; }
        public static ObscuredInt operator ++(ObscuredInt value) { return new ObscuredInt((int)value + 1); }
        public static ObscuredInt operator --(ObscuredInt value) { return new ObscuredInt((int)value - 1); }

        public override string ToString() { return ((int)this).ToString(); }
        public override bool Equals(object obj) { return obj is ObscuredInt o && (int)o == (int)this; }
        public override int GetHashCode() { return ((int)this).GetHashCode(); }
    }

    [Serializable]
    public struct ObscuredFloat
    {
        public int hiddenValue;
        public int cryptoKey;

        public ObscuredFloat(float value)
        {
            cryptoKey = Random.Shared.Next();
            hiddenValue = BitConverter.SingleToInt32Bits(value) ^ cryptoKey;
        }

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat(value); }
        public static implicit operator float(ObscuredFloat value) { return BitConverter.Int32BitsToSingle(value.hiddenValue ^ value.cryptoKey); }
        public static ObscuredFloat operator ++(ObscuredFloat value) { return new ObscuredFloat((float)value + 1); }
        public static ObscuredFloat operator --(ObscuredFloat value) { return new ObscuredFloat((float)value - 1); }

        public override string ToString() { return ((float)this).ToString(); }
        public override bool Equals(object obj) { return obj is ObscuredFloat o && ((float)o).Equals((float)this); }
        public override int GetHashCode() { return ((float)this).GetHashCode(); }
    }
}
