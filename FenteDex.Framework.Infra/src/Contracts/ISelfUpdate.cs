/*
 * Contract for a component that can start and stop its own task.
 */
namespace FenteDex.Framework.Infra.Contracts
{
    public interface ISelfUpdate
    {
        void StartTask();

        void StopTask();
    }
}
