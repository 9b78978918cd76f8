/*
 * Evaluates an arithmetic string such as "2*(3-1.5)". ToRPN checks the string and reorders its
 * numbers and operators into postfix with an operator stack. Calculate turns each number into a
 * reduced Fraction and folds the postfix list on a value stack through Operate and Reduce.
 * StrToResult divides out the final fraction. Any bad input ends in an IncorrectInputException.
 */
using System.Collections.Generic;

namespace ExtendMath
{
    /// <summary>
    /// Puts an arithmetic command into reverse Polish order and evaluates it exactly on Fraction.
    /// </summary>
    public static class RPN
    {
        /// <summary>
        /// The value stays an exact fraction until this division. "1/3*3" becomes 1 3 / 3 *, which
        /// gives 1/3 and then 3/3, reduced to 1/1, so the result is exactly 1.
        /// </summary>
        public static decimal StrToResult(string str)
        {
            Fraction result = Calculate(ToRPN(str));
            return result.numerator / result.denominator;
        }

        /// <summary>
        /// Numbers and "(" get 0. This is how Calculate tells operands from operators, and why the
        /// loop in ToRPN never pops a "(" from the stack.
        /// </summary>
        static int Priority(string op)
        {
            return op == "*" || op == "/" ? 2 : op == "+" || op == "-" ? 1 : 0;
        }

        static List<string> ToRPN(string str)
        {
            if (str == null || str.Trim() == "")
            {
                throw new IncorrectInputException("式がありません");
            }
            if (str.CountOf("(") != str.CountOf(")"))
            {
                throw new IncorrectInputException("括弧が対応していません");
            }
            var output = new List<string>();
            var ops = new Stack<string>();
            // True wherever a value may start: at the beginning, after "(" or after an operator. A
            // '-' in that place is read as a sign, so in "2*-3" it joins "-3", while in "2-3" it
            // is subtraction.
            bool expectNumber = true;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (char.IsWhiteSpace(c))
                {
                    continue;
                }
                if (char.IsDigit(c) || c == '.' || (c == '-' && expectNumber))
                {
                    int start = i;
                    i++;
                    // Dots are not checked here, so "1.2.3" becomes one token, which TryParse
                    // rejects in Calculate.
                    while (i < str.Length && (char.IsDigit(str[i]) || str[i] == '.'))
                    {
                        i++;
                    }
                    output.Add(str.Substring(start, i - start));
                    // Steps back one because the for loop's i++ would otherwise skip the character
                    // that ended the number.
                    i--;
                    expectNumber = false;
                }
                else if (c == '(')
                {
                    ops.Push("(");
                    expectNumber = true;
                }
                else if (c == ')')
                {
                    while (ops.Count > 0 && ops.Peek() != "(")
                    {
                        output.Add(ops.Pop());
                    }
                    // Reached for a ')' with no open '(' before it, as in ")1(", whose counts
                    // passed the check above.
                    if (ops.Count == 0)
                    {
                        throw new IncorrectInputException("括弧が対応していません");
                    }
                    ops.Pop();
                    expectNumber = false;
                }
                else if (Priority(c.ToString()) > 0)
                {
                    // Using >= pops an operator of equal priority first, which makes operators
                    // left-associative: "8-3-2" gives 8 3 - 2 -, which is 3, not 7.
                    while (ops.Count > 0 && Priority(ops.Peek()) >= Priority(c.ToString()))
                    {
                        output.Add(ops.Pop());
                    }
                    ops.Push(c.ToString());
                    expectNumber = true;
                }
                else
                {
                    throw new IncorrectInputException("使えない文字です: " + c);
                }
            }
            while (ops.Count > 0)
            {
                output.Add(ops.Pop());
            }
            return output;
        }

        static Fraction Calculate(List<string> rpn)
        {
            var stack = new Stack<Fraction>();
            foreach (string token in rpn)
            {
                if (Priority(token) == 0)
                {
                    decimal value;
                    if (!decimal.TryParse(token, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out value))
                    {
                        throw new IncorrectInputException("数値ではありません: " + token);
                    }
                    decimal denominator = 1m;
                    // Scales a decimal token up to a whole numerator. "2.5" becomes 25/10, which
                    // Reduce makes 5/2; "-0.125" becomes -125/1000, then -1/8.
                    while (value != decimal.Truncate(value))
                    {
                        value *= 10;
                        denominator *= 10;
                    }
                    stack.Push(Reduce(new Fraction() { numerator = value, denominator = denominator, data = token }));
                    continue;
                }
                // An operator with fewer than two values under it ends here, as in "1+", whose
                // postfix is 1 +.
                if (stack.Count < 2)
                {
                    throw new IncorrectInputException("数値が足りません");
                }
                Fraction b = stack.Pop();
                Fraction a = stack.Pop();
                stack.Push(Reduce(Operate(token, a, b)));
            }
            // More than one value left over is rejected, as in "(1)(2)", which gives 1 2 with no
            // operator.
            if (stack.Count != 1)
            {
                throw new IncorrectInputException("演算子が足りません");
            }
            return stack.Pop();
        }

        static Fraction Operate(string op, Fraction a, Fraction b)
        {
            if (op == "*")
            {
                return new Fraction() { numerator = a.numerator * b.numerator, denominator = a.denominator * b.denominator };
            }
            if (op == "/")
            {
                if (b.numerator == 0)
                {
                    throw new IncorrectInputException("0で割ることはできません");
                }
                return new Fraction() { numerator = a.numerator * b.denominator, denominator = a.denominator * b.numerator };
            }
            // Both sides are rewritten over a common denominator: 1/6 + 1/4 gives lcm 12, left 2
            // and right 3, so the result is 5/12.
            decimal lcm = Fraction.LCM(a.denominator, b.denominator);
            decimal left = a.numerator * (lcm / a.denominator);
            decimal right = b.numerator * (lcm / b.denominator);
            return new Fraction() { numerator = op == "+" ? left + right : left - right, denominator = lcm };
        }

        static Fraction Reduce(Fraction f)
        {
            // A GCD of 0 is left alone so that nothing divides by zero. The sign is then moved to
            // the numerator so the denominator stays positive: 3/-6 becomes 1/-2, then -1/2.
            decimal gcd = System.Math.Abs(Fraction.GCD(f.numerator, f.denominator));
            if (gcd != 0)
            {
                f.numerator /= gcd;
                f.denominator /= gcd;
            }
            if (f.denominator < 0)
            {
                f.numerator = -f.numerator;
                f.denominator = -f.denominator;
            }
            return f;
        }
    }
}
