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

    // Name { RDN { CN }, RDN { CN } } with PrintableString values, as issuer and subject names commonly are.
    static byte[] PrintableNames(params string[] oidsAndValues)
    {
        var w = new AsnWriter(AsnEncodingRules.BER);
        w.PushSequence();
        for (int i = 0; i < oidsAndValues.Length; i += 2)
        {
            w.PushSetOf();
            w.PushSequence();
            w.WriteObjectIdentifier(oidsAndValues[i]);
            w.WriteCharacterString(UniversalTagNumber.PrintableString, oidsAndValues[i + 1]);
            w.PopSequence();
            w.PopSetOf();
        }
        w.PopSequence();
        return w.Encode();
    }

    [Fact]
    public void AuthorNameIsReadFromAPrintableStringCommonName()
    {
        string file = Tmp("sign.p7s");
        File.WriteAllBytes(file, PrintableNames("2.5.4.3", "Test CA", "2.5.4.3", "Ivan Petrenko"));

        Assert.Equal("Ivan Petrenko", AuthorNameExtractor.ExtractAuthorName(file));
    }

    [Fact]
    public void SignerIsReadFromPrintableStringNames()
    {
        // The names sit at the depth the reader collects them from: four levels below the block.
        var w = new AsnWriter(AsnEncodingRules.BER);
        w.PushSequence();
        w.WriteEncodedValue(PrintableNames("2.5.4.4", "Petrenko", "2.5.4.3", "Ivan Petrenko"));
        w.PopSequence();

        var signer = new Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi.UserSignerReader().Load(
            w.Encode(), new AsnWriter(AsnEncodingRules.BER), Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi.UserSignerReaderMode.Person);

        Assert.Equal("Petrenko", signer.SurName);
        Assert.Equal("Ivan Petrenko", signer.CommonName);
    }

    [Fact]
    public void DetachedSignatureYieldsNoDataEvenWithADataFileLeftFromAnEarlierRun()
    {
        string src = Tmp("src.p7s"), sign = Tmp("sign.p7s"), data = Tmp("data.bin");
        File.WriteAllBytes(src, SignedData(null));
        File.WriteAllBytes(data, Encoding.ASCII.GetBytes("earlier document"));

        Assert.False(P7SUtils.Split(src, sign, data));
    }
}
