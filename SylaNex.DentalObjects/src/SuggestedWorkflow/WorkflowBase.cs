/*
 * Picks the first step whose condition is absent or true and stores it as CurrentStep, which
 * becomes null when no step matches.
 */
using System.Collections.Generic;
using System.Linq;

namespace SylaNex.SuggestedWorkflow
{
    public abstract class WorkflowBase
    {
        protected IEnumerable<Step> steps;

        public Step CurrentStep { get; private set; }
        
        public Step Suggest()
        {
            return CurrentStep = steps.FirstOrDefault(s => null == s.Condition || s.Condition());
        }
    }
}
