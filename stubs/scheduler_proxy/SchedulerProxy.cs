// Stand-in for the scheduler's scheduler_proxy process, which this machine does not have: it only runs,
// under that process name, until it is stopped.
using System.Threading;

class SchedulerProxy
{
    static void Main()
    {
        Thread.Sleep(Timeout.Infinite);
    }
}
