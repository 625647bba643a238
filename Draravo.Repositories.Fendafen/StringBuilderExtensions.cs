using System.Text;

namespace Draravo.Repositories.Fendafen
{
    public static class StringBuilderExtensions
    {
        /// <summary>
        /// Skips zero values. The message is a format string with {0} for the value and {1} for the
        /// type name.
        /// </summary>
        public static void AppendLineIfValueNonZero(this StringBuilder builder, string message, int value, string typeName)
        {
            if (value == 0)
            {
                return;
            }

            builder.AppendFormatLine(message, value, typeName);
        }

        public static void EndCurly(this StringBuilder builder)
        {
            builder.AppendLine("}");
        }

        /// <summary>
        /// This is AppendFormat followed by a newline, so literal braces in format must be doubled.
        /// </summary>
        public static void AppendFormatLine(this StringBuilder builder, string format, params object[] parameters)
        {
            builder.AppendFormat(format, parameters);
            builder.AppendLine();
        }
    }
}
