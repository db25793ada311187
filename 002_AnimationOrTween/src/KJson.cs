using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

public static class KJson
{
    private sealed class Serializer
    {
        private StringBuilder _strBuilder;

        private Serializer(object obj)
        {
        }

        private void SerializeObj(object obj)
        {
        }

        private void SerializeBool(bool value)
        {
        }

        private void SerializeValue(object value)
        {
        }

        private void SerializeString(string value)
        {
        }

        private void SerializeArray(IList array)
        {
        }

        private void SerializeTable(IDictionary table)
        {
        }

        private void SerializeOther(object value)
        {
        }
    }

    private sealed class Deserializer : IDisposable
    {
        private const string kWhiteSpace = " \t\n\r";
        private const string kWordBreaks = " \t\n\r\"{}[],:";

        private StringReader _jsonReader;

        private Deserializer(string jsonString)
        {
        }

        void IDisposable.Dispose()
        {
        }

        private void PassChar()
        {
        }

        private void PassWhiteSpace()
        {
        }

        private enum TOKEN
        {
            None,
            Null,
            True,
            False,
            Colon,
            Comma,
            Number,
            String,
            CurlyLeft,
            CurlyRight,
            SquareLeft,
            SquareRight,
        }
    }
}
