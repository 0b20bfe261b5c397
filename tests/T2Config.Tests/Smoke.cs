using Xunit;
public class Smoke { [Fact] public void Works() { Assert.True(new T2Config.TModParams().IqOutput != null); } }
