using System;
using System.Formats.Asn1;
using System.IO;
using System.Text;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components;
using Xunit;

public class SignatureSplitTests
{
    // ContentInfo { signedData, [0] { SignedData { 1, {}, { id-data, [0] content? }, {} } } }
    static byte[] SignedData(byte[] content)
    {
        var w = new AsnWriter(AsnEncodingRules.BER);
        var t0 = new Asn1Tag(TagClass.ContextSpecific, 0, true);
        w.PushSequence();
        w.WriteObjectIdentifier("1.2.840.113549.1.7.2");
        w.PushSequence(t0);
        w.PushSequence();
        w.WriteInteger(1);
        w.PushSetOf(); w.PopSetOf();
        w.PushSequence();
        w.WriteObjectIdentifier("1.2.840.113549.1.7.1");
        if (content != null) { w.PushSequence(t0); w.WriteOctetString(content); w.PopSequence(t0); }
        w.PopSequence();
        w.PushSetOf(); w.PopSetOf();
        w.PopSequence();
        w.PopSequence(t0);
        w.PopSequence();
        return w.Encode();
    }

    static string Tmp(string name) => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + name);

    [Fact]
    public void SplitThenMergeRestoresAttachedSignature()
    {
        byte[] content = Encoding.ASCII.GetBytes("document body");
        string src = Tmp("src.p7s"), sign = Tmp("sign.p7s"), data = Tmp("data.bin");
        File.WriteAllBytes(src, SignedData(content));

        Assert.True(new SignatureSplitter().SplitSinglePackageSignature(src, sign, data));
        Assert.Equal(content, File.ReadAllBytes(data));
        Assert.Equal(SignedData(null), File.ReadAllBytes(sign));

        string merged = new P7sFileMerge().MergeIntoSingleP7S(data, sign);
        Assert.StartsWith("single_", Path.GetFileName(merged));
        Assert.Equal(File.ReadAllBytes(src), File.ReadAllBytes(merged));
    }

    [Fact]
    public void DetachedSignatureYieldsNoData()
    {
        string src = Tmp("src.p7s"), sign = Tmp("sign.p7s"), data = Tmp("data.bin");
        File.WriteAllBytes(src, SignedData(null));

        Assert.False(P7SUtils.Split(src, sign, data));
        Assert.Equal(File.ReadAllBytes(src), File.ReadAllBytes(sign));
    }
}
