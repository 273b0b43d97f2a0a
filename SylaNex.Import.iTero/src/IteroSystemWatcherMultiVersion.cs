/*
 * File-event watcher that sees every file ("*.*"). It accepts a file as a project only when its
 * name matches WildcardTemplateExpanderHelper.Default.
 */
using System;
using SylaNex.Import.Common;
using SylaNex.DentalObjects;

namespace SylaNex.Import.iTero
{
    public class IteroSystemWatcherMultiVersion : IteroSystemWatcherBase
    {
        public IteroSystemWatcherMultiVersion() 
            : base("*.*")
        {
        }
        
        protected override bool IsProjectFile(string filePath)
        {
            try
            {
                // Only the file name is matched; the directory part is ignored.
                var fileName = System.IO.Path.GetFileName(filePath);

                return WildcardTemplateExpanderHelper.Default.IsFileMatching(fileName);
            }
            catch (Exception ex)
            {
                // Any failure, such as WildcardTemplateExpanderHelper.Default being null, is
                // logged and the file is treated as not a project.
                Logger.ErrorFormat("Could not proceed file '{0}'. Error: {1}", filePath, ex);
                return false;
            }
        }
    }
}
