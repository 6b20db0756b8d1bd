using Xunit;
public class SmokeTest { [Fact] public void Runs() { Assert.Equal("MidaDex.Types", typeof(MidaDex.Types.Crypto).Assembly.GetName().Name); } }
