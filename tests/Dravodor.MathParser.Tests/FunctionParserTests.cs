using System;
using System.Collections.Generic;
using Dravodor.MathParser;
using Dravodor.MathParser.Functions;
using Xunit;

public class FunctionParserTests
{
    static FunctionParser NewParser()
    {
        var abs = new Abs();
        return new FunctionParser(new Dictionary<string, IFunction> { { abs.Name, abs } });
    }

    [Fact]
    public void ExpressionWithVariablesGivesItsValue()
    {
        var vars = new[]
        {
            new Variable { Name = "a", ValueType = VariableType.Int, Value = 3 },
            new Variable { Name = "b", ValueType = VariableType.Float, Value = 1.5 },
        };

        Variable result = NewParser().Evaluate("abs(a-4*b)+(a+b)*2", vars);

        Assert.Equal(VariableType.Float, result.ValueType);
        Assert.Equal(12.0, (double)result.Value, 10);
    }

    [Fact]
    public void PowerIsTakenBeforeTheProductItFollows()
    {
        // 2*3^2 is 2*9 = 18; folded left to right it would be (2*3)^2 = 36.
        Variable result = NewParser().Evaluate("2*3^2", null);

        Assert.Equal(18.0, Convert.ToDouble(result.Value), 10);
    }

    [Fact]
    public void DivisionByZeroGivesThePartsOwnErrorText()
    {
        var vars = new[] { new Variable { Name = "x", ValueType = VariableType.Int, Value = 7 } };

        var error = Assert.Throws<ApplicationException>(() => NewParser().Evaluate("x/(x-7)", vars));

        Assert.Equal("Деление на ноль", error.Message);
    }
}
