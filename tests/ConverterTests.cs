/*
 * Checks that a MathOnlineConverter given three constants maps letters a, b, c back to mass,
 * accel, force and turns the spaces between factors into "*".
 */
using System.Collections.Generic;
using Xunit;

namespace Online_Math.Tests
{
    public class ConverterTests
    {
        [Fact]
        public void SpacesOfTheAnswerBecomeProductsAndLettersBecomeNamesAgain()
        {
            var converter = new MathOnlineConverter(new List<string> { "mass", "accel", "force" });
            Assert.Equal("mass*accel = 2*force + sin(mass)", converter.ConvertSolution("a b = 2 c + sin(a)"));
        }
    }
}
