// Stand-in for the back end's data service: no triggers to evaluate.
namespace Services
{
    public class ThinDataService
    {
        public void ProcessFlaggedByTriggers()
        {
        }
    }
}
