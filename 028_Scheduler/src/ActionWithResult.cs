namespace Scheduler
{
}
