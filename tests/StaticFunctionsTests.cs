using System;
using System.Text;
using Xunit;

public class StaticFunctionsTests
{
    [Fact]
    public void DigestsAreLowercaseHexOfTheText()
    {
        Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", StaticFunctions.SHA1("abc"));
        Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", StaticFunctions.SHA256("abc"));
        Assert.Equal("cb00753f45a35e8bb5a03d699ac65007272c32ab0eded1631a8b605a43ff5bed8086072ba1e7cc2358baeca134c825a7", StaticFunctions.SHA384("abc"));
        Assert.Equal("ddaf35a193617abacc417349ae20413112e6fa4e89a97ea20a9eeee64b55d39a2192992a274fc1a836ba3c23a3feebbd454d4423643ce80e2a9ac94fa54ca49f", StaticFunctions.SHA512("abc"));
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", StaticFunctions.Md5("abc"));
        Assert.Equal(new byte[] { 0x90, 0x01, 0x50, 0x98 }, StaticFunctions.Md5Bytes("abc"));
    }

    [Fact]
    public void DecimalToHexOfAWrappedSumReadsBack()
    {
        int sum = unchecked(int.MaxValue + 10);
        Assert.Equal("186BA", StaticFunctions.DecimalToHex(100026));
        Assert.Equal(sum, Convert.ToInt32(StaticFunctions.DecimalToHex(sum), 16));
    }

    [Fact]
    public void BinaryGivesBackTheAsciiOfAHexText()
    {
        string binary = StaticFunctions.ToBinary(Encoding.ASCII.GetBytes("1F"));
        Assert.Equal("0011000101000110", binary);
        Assert.Equal("1F", Encoding.ASCII.GetString(StaticFunctions.BinaryToBytesArray(binary)));
    }
}
