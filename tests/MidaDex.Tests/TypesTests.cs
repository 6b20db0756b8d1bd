/*
 * Checks the shared value types in isolation. Alarm strings are parsed into numbered fields, and
 * licence codes are written to a semicolon list and read back, optionally through encryption. The
 * tests also cover licence expiry around the activation grace period, hex-encoded string
 * encryption, SQL connection strings split and rebuilt, and camera metadata round-tripped through
 * XML. Each test builds its own input inline and asserts on the parsed fields, so no test depends
 * on another.
 */
using System;
using MidaDex.Types;
using MidaDex.Types.Meta;
using Xunit;

public class TypesTests
{
    [Fact]
    public void IncomingAlarmFromStringReadsServerInputAndEvent()
    {
        IncomingAlarm alarm = new IncomingAlarm();
        // The first string has no V part, so HasInput2 stays false; the same instance is then
        // given a string with a V part, which fills Input2.
        alarm.FromString("S12.A3.E5");
        Assert.Equal(12, alarm.ServerId);
        Assert.Equal(3, alarm.Input1);
        Assert.Equal(5, alarm.ServerTypeEventNum);
        Assert.False(alarm.HasInput2);
        alarm.FromString("S12.V4.A3.E5");
        Assert.Equal(12, alarm.ServerId);
        Assert.Equal(4, alarm.Input2);
        Assert.Throws<ArgumentNullException>(() => alarm.FromString(null));
    }

    [Fact]
    public void LicenseCodeRoundTripsThroughAnEncryptedString()
    {
        LicenseCode code = new LicenseCode { SaleId = 42, Cameras = 8, Seats = 2, Expiry = new DateTime(2030, 5, 1), Activated = true, SessionCode = "77" };
        // The plain form holds seven fields in order: the sale id, the cameras, an empty third
        // field that reads back as Sites 0, the seats, the expiry as day-month-year, Activated as
        // 1 and the session code.
        Assert.Equal("42;8;;2;01-05-2030;1;77", code.ToLicense(false, null));
        LicenseCode back = LicenseCode.Parse(code.ToLicense(false, "secret"), "secret");
        Assert.Equal(42, back.SaleId);
        Assert.Equal(8, back.Cameras);
        Assert.Equal(0, back.Sites);
        Assert.Equal(new DateTime(2030, 5, 1), back.Expiry);
        Assert.True(back.Activated);
        Assert.Equal("77", back.SessionCode);
        // A single field is enough to parse, but a two-field string is refused.
        Assert.Equal(42, LicenseCode.Parse("42", null).SaleId);
        Assert.Throws<ArgumentException>(() => LicenseCode.Parse("42;8", null));
    }

    [Fact]
    public void LicenseExpiryKeepsTheActivationGraceDays()
    {
        DateTime now = new DateTime(2030, 1, 1);
        // A default code is not expired. Without activation, a code passes only while its expiry
        // lies ahead within the grace period: 3 days ahead passes, while ActivationDays + 1 ahead
        // or the same day fails. With activation, the expiry day itself still passes and the day
        // after fails.
        Assert.False(new LicenseCode().HasExpired(now));
        Assert.False(new LicenseCode { Expiry = now.AddDays(3) }.HasExpired(now));
        Assert.True(new LicenseCode { Expiry = now.AddDays(LicenseCode.ActivationDays + 1) }.HasExpired(now));
        Assert.True(new LicenseCode { Expiry = now }.HasExpired(now));
        Assert.False(new LicenseCode { Expiry = now, Activated = true }.HasExpired(now));
        Assert.True(new LicenseCode { Expiry = now.AddDays(-1), Activated = true }.HasExpired(now));
    }

    [Fact]
    public void CryptoDecryptsWithTheSameKeyOnly()
    {
        string cipher = Crypto.Encrypt("pass;word ü", "key1");
        Assert.Matches("^[0-9A-F]+$", cipher);
        Assert.Equal("pass;word ü", Crypto.Decrypt(cipher, "key1"));
        // xUnit's Throws matches the exact type, so a wrong key must raise a plain Exception and
        // not a subclass of it.
        Assert.Throws<Exception>(() => Crypto.Decrypt(cipher, "key2"));
        Assert.Throws<ArgumentNullException>(() => Crypto.Encrypt("", "key1"));
    }

    [Fact]
    public void ConnectionStringReadsAndComposesSettings()
    {
        // The password "p=1" survives, so a value may itself contain '='. On output the known keys
        // are lowercased, Initial Catalog becomes database, and the unknown Pooling setting is
        // kept at the end.
        ConnectionString cs = new ConnectionString("Data Source=db1\\SQL,1433;Initial Catalog=MidaDex;User ID=sa;Password=p=1;Pooling=false");
        Assert.Equal("db1\\SQL,1433", cs.Server);
        Assert.Equal("MidaDex", cs.Database);
        Assert.Equal("p=1", cs.Password);
        Assert.Equal("data source=db1\\SQL,1433;database=MidaDex;user id=sa;password=p=1;;Pooling=false", cs.ToString());
        // GetServerName drops the "tcp:" prefix and the instance part, and "(local)" counts as the
        // local machine.
        Assert.Equal("db1", ConnectionString.GetServerName("tcp:db1\\SQL"));
        Assert.True(ConnectionString.GetServerIsLocal("(local)\\SQL"));
        // With no user given, the composed string asks for integrated security.
        Assert.Contains("integrated security=yes;", new ConnectionString("server=.;database=x").ToString());
        Assert.Equal("db1", new ConnectionString("Server=db1;TrustServerCertificate=true").Server);
    }

    [Fact]
    public void MetadataExportsWithoutHeaderAndImportsBack()
    {
        MetaCamera camera = new MetaCamera { Quality = MetaCamera.Qualities.High };
        // Export with no argument writes no XML declaration, so the text begins at the root
        // element; Export(true) adds the declaration, and Import is told which type to build.
        string xml = camera.Export();
        Assert.StartsWith("<Camera>", xml);
        MetaCamera back = (MetaCamera)Metadata.Import(xml, typeof(MetaCamera));
        Assert.Equal(MetaCamera.Qualities.High, back.Quality);
        Assert.StartsWith("<?xml", camera.Export(true));
    }
}
