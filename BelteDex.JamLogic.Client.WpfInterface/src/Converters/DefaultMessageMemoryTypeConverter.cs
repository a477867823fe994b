/*
 * Maps sign message memory types from the model to the default message choices shown in the view,
 * and back again, for WPF bindings. Blank, current buffer and schedule map one to one in both
 * directions. Every other memory type becomes Message, and Message always converts back to
 * Changeable.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Converters
{
    /// <summary>
    /// Конвертер DmsMessageMemoryType <-> DefaultMessageType.
    /// </summary>
    internal class DefaultMessageMemoryTypeConverter : IValueConverter
    {
        /// <summary>
        /// Конвертер модели в представление.
        /// </summary>
        /// <param name="value">Значение модели.</param>
        /// <param name="targetType">Тип представления.</param>
        /// <param name="parameter">Параметр.</param>
        /// <param name="culture">Культура.</param>
        /// <returns>Значение представления.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // If the value is null or not a DmsMessageMemoryType, the result falls back to
            // Current, so the view always gets a valid choice.
            DefaultMessageType messageType = DefaultMessageType.Current;
            if (value is DmsMessageMemoryType messageTypeValue)
            {
                if (messageTypeValue == DmsMessageMemoryType.Blank)
                {
                    messageType = DefaultMessageType.Blank;
                }
                else if (messageTypeValue == DmsMessageMemoryType.CurrentBuffer)
                {
                    messageType = DefaultMessageType.Current;
                }
                else if (messageTypeValue == DmsMessageMemoryType.Schedule)
                {
                    messageType = DefaultMessageType.Schedule;
                }
                else
                {
                    // Every memory type not matched above, such as Changeable, ends here, so
                    // several model values can show as the same Message choice.
                    messageType = DefaultMessageType.Message;
                }
            }

            return messageType;
        }

        /// <summary>
        /// Конвертер представления в модель.
        /// </summary>
        /// <param name="value">Значение представления.</param>
        /// <param name="targetType">Тип модели.</param>
        /// <param name="parameter">Параметр.</param>
        /// <param name="culture">Культура.</param>
        /// <returns>Значение модели.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This is the same fallback as in Convert, in the other direction: a null or
            // unrecognised value yields CurrentBuffer.
            DmsMessageMemoryType messageType = DmsMessageMemoryType.CurrentBuffer;
            if (value is DefaultMessageType messageTypeValue)
            {
                if (messageTypeValue == DefaultMessageType.Blank)
                {
                    messageType = DmsMessageMemoryType.Blank;
                }
                else if (messageTypeValue == DefaultMessageType.Current)
                {
                    messageType = DmsMessageMemoryType.CurrentBuffer;
                }
                else if (messageTypeValue == DefaultMessageType.Schedule)
                {
                    messageType = DmsMessageMemoryType.Schedule;
                }
                else
                {
                    // Message and any other view value go back as Changeable, so the round trip
                    // loses information. A model value other than Blank, CurrentBuffer or Schedule
                    // becomes Message, then Changeable.
                    messageType = DmsMessageMemoryType.Changeable;
                }
            }

            return messageType;
        }
    }
}
