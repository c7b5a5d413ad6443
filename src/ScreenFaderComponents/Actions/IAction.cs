/*
 * Contract for a parameterless action that reports whether it has completed.
 */
namespace ScreenFaderComponents.Actions
{
    public interface IAction
    {
        void Execute();
        bool Completed { get; set; }
    }
}
