// Plain stand-in for the host CMS: workflows and their steps (CMS.WorkflowEngine).
using System.Collections.Generic;

using CMS.SettingsProvider;

namespace CMS.WorkflowEngine
{
    public class WorkflowInfo
    {
        public string WorkflowDisplayName { get; set; }
    }

    public class WorkflowStepInfo
    {
        public int StepID { get; set; }

        public string StepDisplayName { get; set; }

        /// <summary>
        /// The parameters of the step's action.
        /// </summary>
        public DataContainer StepActionParameters { get; } = new DataContainer();
    }

    /// <summary>
    /// The workflow step store; a new step gets the next ID.
    /// </summary>
    public static class WorkflowStepInfoProvider
    {
        private static readonly List<WorkflowStepInfo> mSteps = new List<WorkflowStepInfo>();

        public static void SetWorkflowStepInfo(WorkflowStepInfo step)
        {
            CMSData.Save(mSteps, step, x => step.StepID = x);
        }
    }
}
