/*
 * Log value exposing a typed Value; because T is covariant (out T), an ILogValue<string> converts
 * to an ILogValue<object>.
 */
namespace BelteDex.JamLogic.Model;

public interface ILogValue<out T> : ILogValue
{
    T Value { get; }
}
