/*
 * Checks each unit conversion pair in both directions at one reference point, so feeding a
 * ToDerived result to the matching ToBase gives back the original value.
 */
using System;
using Agilent.N5530S;
using Xunit;

public class MathTests {
	[Fact]
	public void UnitConversionsMatchTheirReferencePoints() {
		// The third argument is the number of decimal places the comparison rounds to.
		Assert.Equal(0.001, CMath.ToDerivedPower("W", 0), 12);
		Assert.Equal(0, CMath.ToBasePower("W", 0.001), 9);
		Assert.Equal(223606.8, CMath.ToDerivedPower("μV", 0), 1);
		Assert.Equal(0, CMath.ToBasePower("mV", 223.6068), 5);
		Assert.Equal(6.0206, CMath.ToDerivedAMDep("dB", 50), 4);
		Assert.Equal(50, CMath.ToBaseAMDep("dB", 6.0206), 3);
		Assert.Equal(-40, CMath.ToDerivedDistortion("dB", 1), 9);
		Assert.Equal(1, CMath.ToBaseDistortion("dB", -40), 9);
		Assert.Equal(2.5, CMath.ToDerivedFreq("MHz", 2.5e6));
		Assert.Equal(2.5e6, CMath.ToBaseFreq("MHz", 2.5));
		Assert.Equal(180, CMath.ToDerivedPMDev("deg", Math.PI), 9);
		Assert.Equal(Math.PI, CMath.ToBasePMDev("deg", 180), 9);
		Assert.Equal(1, CMath.ToDerivedRelative("%", -20, false, false), 9);
	}
}
