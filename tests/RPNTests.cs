/*
 * Checks the expression evaluator RPN.StrToResult: valid strings must give the expected decimal,
 * and malformed input or division by zero must throw IncorrectInputException.
 */
using ExtendMath;
using Xunit;

public class RPNTests
{
    [Theory]
    [InlineData("1+2*3", "7")]
    [InlineData("10-4-3", "3")]
    [InlineData("1/3*3", "1")]
    [InlineData("0.1+0.2", "0.3")]
    [InlineData("-2*(3-5)", "4")]
    public void EvaluatesWithPrecedenceAndExactFractions(string command, string expected)
    {
        // Expected values parse with InvariantCulture, so "0.3" reads the same under any machine
        // locale.
        Assert.Equal(decimal.Parse(expected, System.Globalization.CultureInfo.InvariantCulture), RPN.StrToResult(command));
    }

    [Theory]
    [InlineData("")]
    [InlineData("1+2)(")]
    [InlineData("1+")]
    [InlineData("1 2")]
    [InlineData("1/0")]
    [InlineData("2x")]
    public void BadInputThrowsIncorrectInput(string command)
    {
        Assert.Throws<IncorrectInputException>(() => RPN.StrToResult(command));
    }
}
