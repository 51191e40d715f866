// Stand-in for the back end's data service: nothing to evaluate.
namespace Services
{
    public class ThinDataService
    {
        public void ProcessFlaggedByTriggers()
        {
        }
    }
}
