/*
 * Turns pasted spreadsheet text into tasks of a timebox. ImportTasksFromString splits the text
 * into a grid and validates every row before it creates anything. It then saves one task per row
 * and links the resources named in that row. Columns are read by position: name, initial estimate,
 * MoSCoW letter and a comma-separated list of resources. A resource that is not stored yet raises
 * the resource facade's adding event, and a cancelled event stops the import.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity.TimeboxerCore.DomainEntities;
using Unity.TimeboxerCore.DataAccess;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.Exceptions;

namespace Unity.TimeboxerCore.DataTransfer
{
    class Importer
    {
        private TimeboxerModel _model;

        internal Importer(TimeboxerModel model)
        {
            _model = model;
        }

        /// <summary>
        /// Validation covers the whole grid before any task is saved, so one bad row rejects the
        /// entire paste. Rows split on CR or LF, and columns split on tabs.
        /// </summary>
        internal void ImportTasksFromString(string tasks, Timebox timebox)
        {
            string colDelimiter = "\t";
            string rowDelimiter = "\r\n";

            // Expecting tab delimited columns (Excel)
            List<List<String>> grid = StringToGrid(tasks, colDelimiter, rowDelimiter);
            ValidateTaskGrid(grid);
            CreateTasksFromGrid(grid, timebox);

        }

        internal void ImportTasksFromCsvFile(string fileName)
        {
        }

        private void CreateTasksFromGrid(List<List<string>> grid, Timebox timebox)
        {
            foreach (IList<string> row in grid)
            {
                IList<Resource> resources = new List<Resource>();
                if (row.Count > 3)
                {
                    resources = StringToResources(row[3]);    
                }

                // A null list means the adding-resource event was cancelled. The method returns at
                // once: tasks from earlier rows stay saved, and this row and all later rows are
                // skipped.
                if(resources == null)
                {
                    return;
                }

                Task task = new Task(timebox, TaskType.TASK);
                task.Name = row[0];

                if (row.Count > 1)
                {
                    // ValidateTaskGrid has already parsed this column, so a grid that passed
                    // validation does not fail here.
                    task.InitialEstimate = Double.Parse(row[1]);
                }

                if (row.Count > 2)
                {
                    // Keeps only the first letter in upper case; for example " should " becomes
                    // "S".
                    task.MoSCoWChar = row[2].ToUpper().Trim().Substring(0, 1);
                }

                DataAccessManager.GetInstance().CurrentSession.GetTaskDAO().SaveTask(task);

                foreach (Resource res in resources)
                {
                    // have to go back to the database to get the resource commitment object (to have the resource commitment "Id")
                    ResourceCommitment rc = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO().GetResourceCommitment(timebox, res);

                    // Only resources that have a commitment in this timebox are assigned. A
                    // resource without one is skipped silently, and the task is already saved by
                    // this point.
                    if (rc != null)
                    {
                        task.AssignResourceCommitment(rc);
                    }
                }
            }
        }

        /// <summary>
        /// Checks each row by position and throws TaskImportValidationException at the first
        /// problem it finds. The problems are: an empty row, an estimate that is not numeric or is
        /// too large, a MoSCoW letter other than m, s, c or w, or resources given for a "won't"
        /// task.
        /// </summary>
        private void ValidateTaskGrid(List<List<string>> grid)
        {
            char moscow;
            
            foreach (IList<String> taskRow in grid )
            {
                // The default letter when a row has no MoSCoW column. It is set again for each row
                // so that a previous row's letter is not carried over.
                moscow = 'm';
                if (taskRow.Count == 0)
                {
                    throw new TaskImportValidationException("", "Invalid selection pasted");
                }

                if (taskRow.Count > 1)
                {
                    try
                    {
                        double.Parse(taskRow[1]);
                    }
                    catch (FormatException)
                    {
                        throw new TaskImportValidationException("", "Initial estimate (column 2) not numeric.");
                    }
                    catch (OverflowException)
                    {
                        throw new TaskImportValidationException("", "Initial estimate (column 2) too large.");
                    }
                }

                if (taskRow.Count > 2)
                {
                    // Takes the first character of the trimmed, lower-cased value, so " Could"
                    // gives 'c'. A blank value becomes a space, which falls to the default case
                    // below and throws.
                    moscow = taskRow[2].ToLower().Trim().ToCharArray().Length == 0 ? ' ' : taskRow[2].ToLower().Trim().ToCharArray()[0];
                    switch (moscow)
                    {
                        case 's':
                        case 'm':
                        case 'w':
                        case 'c':
                            break;
                        default:
                            throw new TaskImportValidationException("", "Moscow value (column 3) invalid.");

                    }
                }

                // Only an exactly empty resource column is accepted for a "won't" task. A value
                // made only of spaces still counts as resources and is rejected.
                if (taskRow.Count > 3 && moscow == 'w' && taskRow[3] != "")
                {
                    throw new TaskImportValidationException("", "Resources cannot be allocated to a 'won't'");
                }
            }
        }

        /// <summary>
        /// Returns the resources named in a comma-separated list, skipping blank entries. It
        /// returns null if the adding event is cancelled for any name not yet stored. A name that
        /// is still missing after the event is left out of the result.
        /// </summary>
        private IList<Resource> StringToResources(String resources)
        {
            IList<Resource> resCommits = new List<Resource>();
            string[] resourceArray = resources.Split(',').Select(r => r.Trim()).ToArray();

            foreach (string resource in resourceArray)
            {
                if (resource.Trim() == "")
                {
                    continue;
                }

                // The name is looked up trimmed, so "a, b" searches for "b".
                Resource res = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO().GetResource(resource);

                if (res == null)
                {
                    // create a new resource if it doesn't already exist
                    AddingResourceEventArgs args = new AddingResourceEventArgs(resource);
                    // After the event the name is looked up again, so a resource that a handler
                    // stored is picked up. If the name is still not found, it is dropped without
                    // an error.
                    _model.GetResourceFacade().OnAddingResource(args);
                    if (args.Cancel)
                    {
                        return null;
                    }

                    res = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO().GetResource(resource);
                }

                if (res != null)
                {
                    resCommits.Add(res);
                }
            }

            return resCommits;
        }

        /// <summary>
        /// Splits on each character of the delimiters, so "\r\n" produces an empty piece between
        /// the two characters, and that piece is skipped. Trailing empty columns are removed, but
        /// empty columns in the middle are kept. For example, "A\t2\t\t" becomes ["A","2"], while
        /// "A\t\t3" stays as three columns.
        /// </summary>
        private List<List<String>> StringToGrid(string grid, string colDelimiter, string rowDelimiter)
        {
            List<List<string>> rows = new List<List<string>>();
            string[] splitRows = grid.Split(rowDelimiter.ToCharArray());

            foreach (string row in splitRows)
            {
                if (row == "") continue;

                string[] columns = row.Split(colDelimiter.ToCharArray());
                List<String> columnList = new List<String>(columns);

                // Trim off the empty columns included in the selection from the end of the column list
                int columnPos = columnList.Count - 1;
                while (columnPos >= 0 && columnList[columnPos] == "")
                {
                    columnList.RemoveAt(columnPos--);
                }

                if (columnList.Count > 0)   // Don't add blank rows
                {
                    rows.Add(columnList);
                }
            }

            return rows;
        }
    }
}
