/*
 * Holds the string names of run-service notifications as public static fields, so code can refer
 * to each name through one shared field.
 */
using System;
using System.Windows;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.PortletsContainerView;
using RS = FendeVel.Unity.Jobs.Properties.Resources;

namespace FendeVel.Unity.Jobs.Services.Run {
    public class RunServiceEvents {
        /// <summary>
        /// The values are matched as exact strings. This one starts with a capital "Run_" while the
        /// others are lower case, and RUNNING_ENABLED_CHANGED holds "running_enabled" with no
        /// suffix, so refer to the fields rather than retyping the literals.
        /// </summary>
        public static String RUN_NODE_PM_ADDED = "Run_nodepm_added";
        public static String RUN_NODE_PM_REMOVED = "run_nodepm_removed";
        public static String CLEAR_ALL = "clear_all";
        public static String ERROR_COUNT_CHANGED = "error_count_changed";
        public static String WARNING_COUNT_CHANGED = "warning_count_changed";
        public static String LOG_CLEARED = "log_cleared";
        public static String RUNNING_ENABLED_CHANGED = "running_enabled";
    }
}
