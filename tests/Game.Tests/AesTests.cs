using Xunit;

public class AesTests
{
    [Fact]
    public void Placeholder() { Assert.True(true); }
}
