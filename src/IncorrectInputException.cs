/*
 * Exception whose ToString returns only its message, without the type name or stack trace.
 */
using System;

// エラー表示のためのクラス
// 最後にToString()でメッセージを表示する必要あり
public class IncorrectInputException : System.ApplicationException
{
    public IncorrectInputException() { }
    public IncorrectInputException(string str)
        : base(str)
    {
    }
    public override string ToString()
    {
        return Message;
    }
}
