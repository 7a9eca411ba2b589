using Xunit;

public class SmokeTest : GameTest {
	[Fact]
	public void GarageOpens() {
		Start();
		Assert.Contains("scene Garage", Play("wait 1.2"));
	}
}
