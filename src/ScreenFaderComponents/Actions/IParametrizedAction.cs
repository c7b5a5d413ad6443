/*
 * Same contract as an action, except that Execute takes a variable argument list.
 */
namespace ScreenFaderComponents.Actions
{
    public interface IParametrizedAction
    {
        void Execute(params object[] args);
        bool Completed { get; set; }
    }
}
