/*
 * Plain settable record describing a span of text: its content, format, start position, length,
 * read-only flag and DateTimePart type.
 */
namespace BelteDex.Controls
{
    public class DateTimeInfo
    {
        public string Content { set; get; }
        public string Format { set; get; }
        public bool IsReadOnly { set; get; }
        public int Length { set; get; }
        public int StartPosition { set; get; }
        public DateTimePart Type { set; get; }
    }
}
