using UnityEngine;
using Xunit;

public class EngineTests
{
    [Fact]
    public void Smoke() { Assert.True(true); }
}
