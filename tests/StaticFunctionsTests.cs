/*
 * Checks three StaticFunctions helpers against hand-worked values.
 */
using System;
using System.Text;
using Xunit;

public class StaticFunctionsTests
{
    [Fact]
    public void Md5BytesAreTheDigestsFirstFour()
    {
        // These are the first eight hex digits of the "abc" digest for pick 1 in the hash scene
        // test.
        Assert.Equal(new byte[] { 0x90, 0x01, 0x50, 0x98 }, StaticFunctions.Md5Bytes("abc"));
    }

    [Fact]
    public void DecimalToHexOfAWrappedSumReadsBack()
    {
        // This sum wraps to a negative int, which must read back unchanged from its hex.
        int sum = unchecked(int.MaxValue + 10);
        Assert.Equal("186BA", StaticFunctions.DecimalToHex(100026));
        Assert.Equal(sum, Convert.ToInt32(StaticFunctions.DecimalToHex(sum), 16));
    }

    [Fact]
    public void BinaryGivesBackTheAsciiOfAHexText()
    {
        string binary = StaticFunctions.ToBinary(Encoding.ASCII.GetBytes("1F"));
        // ASCII "1F" is 0x31 0x46, eight bits each, highest bit first.
        Assert.Equal("0011000101000110", binary);
        Assert.Equal("1F", Encoding.ASCII.GetString(StaticFunctions.BinaryToBytesArray(binary)));
    }
}
