using System;
using System.Collections;
using System.Collections.Generic;
using Unity.MVC;
using Unity.TimeboxerCore.DataAccess;
using Unity.TimeboxerCore.Exceptions;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.DomainEntities;
using Unity.TimeboxerCore.Mentor;
using Unity.TimeboxerCore.Profiles;
using NHibernate.Criterion;
using NHibernate.Util;
using Iesi.Collections.Generic;

namespace Unity.TimeboxerCore
{
    /// <summary>
    /// The Timeboxer application model. This implements the Model part of the MVC design pattern.
    /// </summary>
    /// 
    /// <remarks>
    /// There are 6 facades to the <see cref="TimeboxerModel"/> object. The <see cref="ProjectFacade"/> 
    /// and <see cref="DataTransferFacade"/> is mostly concerned with interaction with the data access layer.
    /// The <see cref="TimeboxFacade"/>, <see cref="TaskFacade"/>, <see cref="ResourceFacade"/> and 
    /// <see cref="MentorFacade"/> deal with the application domain logic and both nest classes of DTOs for 
    /// communicating with the Controller level. 
    /// </remarks>
    public class TimeboxerModel : AbstractModel
    {
        private ResourceFacade _rf;
        private TaskFacade _tf;
        private TimeboxFacade _tbf;
        private MentorFacade _mf;
        private ProjectFacade _pf;
        private DataTransferFacade _dtf;

        /// <summary>
        /// Retrieve a reference to the <see cref="ResourceFacade"/> object.
        /// </summary>
        /// <returns>The <see cref="ResourceFacade"/> object.</returns>
        public ResourceFacade GetResourceFacade()
        {
            return _rf;
        }

        /// <summary>
        /// Retrieve a reference to the <see cref="TaskFacade"/> object.
        /// </summary>
        /// <returns>The <see cref="TaskFacade"/> object.</returns>
        public TaskFacade GetTaskFacade()
        {
            return _tf;
        }

        /// <summary>
        /// Retrieve a reference to the <see cref="TimeboxFacade"/> object.
        /// </summary>
        /// <returns>The <see cref="TimeboxFacade"/> object.</returns>
        public TimeboxFacade GetTimeboxFacade()
        {
            return _tbf;
        }

        /// <summary>
        /// Retrieve a reference to the <see cref="MentorFacade"/> object.
        /// </summary>
        /// <returns>The <see cref="MentorFacade"/> object.</returns>
        public MentorFacade GetMentorFacade()
        {
            return _mf;
        }

        /// <summary>
        /// Retrieve a reference to the <see cref="ProjectFacade"/> object.
        /// </summary>
        /// <returns>The <see cref="ProjectFacade"/> object.</returns>
        public ProjectFacade GetProjectFacade()
        {
            return _pf;
        }

        /// <summary>
        /// Retrieve a reference to the <see cref="DataTransferFacade"/> object.
        /// </summary>
        /// <returns>The <see cref="DataTransferFacade"/> object.</returns>
        public DataTransferFacade GetDataTransferFacade()
        {
            return _dtf;
        }

        /// <summary>
        /// Constructor for the <see cref="TimeboxerModel"/>.
        /// </summary>
        public TimeboxerModel() : base()
        {
            _rf = new ResourceFacade(this);
            _tf = new TaskFacade(this);
            _tbf = new TimeboxFacade(this);
            _mf = new MentorFacade(this);
            _pf = new ProjectFacade(this);
            _dtf = new DataTransferFacade(this);

        }

        /// <summary>
        /// Alert facade subscribers that the type of update indicated has occured. 
        /// </summary>
        /// <param name="changeType">The type of change to notify subscribers of.</param>
        /// <remarks>
        /// The <see cref="ModelChangeType"/> argument indicates what type of change has occured.
        /// Arguments in increasing order of severity: 
        /// 
        /// <list type="bullet">
        /// <item><description><see cref="ModelChangeType.MODIFY"/> indicates an Edit has occured, 
        /// which changes entity data.</description></item>
        /// <item><description><see cref="ModelChangeType.UPDATE"/> indicates an Update has occured, 
        /// which changes entity metrics.</description></item>
        /// <item><description><see cref="ModelChangeType.RENAME"/> indicates the name or title of an entity
        /// has changed.</description></item>
        /// <item><description><see cref="ModelChangeType.REFACTOR"/> indicates a Refactoring has occured,
        /// which either moves or destroys an entity.</description></item>
        /// <item><description><see cref="ModelChangeType.OPEN_OR_NEW_PROJECT"/>indicates an opening a new Project has occured,
        /// which moves entity data out of scope.</description></item>
        /// </list>
        /// </remarks>
        public override void NotifyChanged(ModelChangeType changeType)
        {
            // Only REFACTOR and OPEN_OR_NEW_PROJECT reach this branch, because the enum is
            // compared by its order (MODIFY < UPDATE < RENAME < REFACTOR < OPEN_OR_NEW_PROJECT).
            // Reordering the enum members changes which notifications commit the session.
            if (changeType >= ModelChangeType.REFACTOR)
            {
                // Structural changes are committed before subscribers are told, so a listener that
                // re-reads the tree sees the moved or deleted entities rather than stale ones.
                DataAccessManager.GetInstance().CurrentSession.CommitChanges();
                // The commit is not treated as a save to disk. The project stays flagged as
                // changed so that closing still prompts the user.
                DataAccessManager.GetInstance().CurrentSession.HasChanges = true;
            }

            // Subscribers are notified only after any commit above has run.
            base.NotifyChanged(changeType);
        }

        #region Project Facade
        /// <summary>
        /// The <see cref="ProjectFacade"/> deals with control logic for the saving and loading of .tbx project files.
        /// </summary>
        public class ProjectFacade
        {
            private TimeboxerModel _tbModel;
            private ProjectStatus _projectStatus;
            private string _loadedProject;

            #region LinkedFileFacade

            /// <summary>
            /// Alerted by the LinkedFileFacade if a file upgrade is needed during open project.
            /// </summary>
            /// 
            /// <remarks>
            /// This event passes through <see cref="DataAccessManager.FileUpgradeNeeded"/> and the signature remains
            /// the same. 
            /// </remarks>
            public event FileUpgradeHandler FileUpgradeNeeded;

            // Purely Cosmetic :( ... allows for less checking of != null and the event to be seemingly delegated
            private void FileUpgradeNeededStub(object sender, FileUpgradeEventArgs e) { }

            #endregion

            /// <summary>
            /// Gets the current state of the project (is it NEW or EXISTING/OPEN).
            /// </summary>
            public ProjectStatus Status
            {
                get { return _projectStatus; }
            }

            /// <summary>
            /// The name of the file that is currently open/loaded.
            /// </summary>
            public string LoadedProject
            {
                get { return _loadedProject; }
            }

            /// <summary>
            /// Describes the current type of <see cref="TimeboxerModel"/> project that the user has open/loaded.
            /// </summary>
            /// 
            /// <remarks>
            /// When the project is NEW, it means that an opened (or blank) project file has not
            /// been saved before. When it is EXISTING, the file exists on disk even if the model
            /// has changes.
            /// </remarks>
            public enum ProjectStatus { NEW = 0, EXISTING = 1 }

            internal ProjectFacade(TimeboxerModel model)
            {
                _tbModel = model;
                // Upgrade requests raised by the data access layer are forwarded through this
                // facade, so the user interface only has to subscribe here.
                DataAccessManager.GetInstance().FileUpgradeNeeded += ProjectFacade_FileUpgradeNeeded;
                // The empty stub keeps the event non-null, so raising it never throws for want of
                // a subscriber.
                FileUpgradeNeeded += FileUpgradeNeededStub;
                // The model starts out with a blank NEW project. The constructor chain therefore
                // opens a session before any facade is used.
                NewProject();
            }

            // Delegate the action up to the simplification of the interface
            private void ProjectFacade_FileUpgradeNeeded(object sender, FileUpgradeEventArgs e)
            {
                if (FileUpgradeNeeded != null)
                {
                    FileUpgradeNeeded(this, e);
                }
            }

            /// <summary>
            /// Switch the system over to a new project of type NEW.
            /// </summary>
            /// <remarks>
            /// Notify subscribers that the Open or New Project method has been called, and reset the loaded project name.
            /// </remarks>
            public void NewProject()
            {
                // The project is created before the status and name are reset, so a failure here
                // leaves the previous state untouched.
                DataAccessManager.GetInstance().CreateProject();
                _projectStatus = ProjectStatus.NEW;
                _loadedProject = "";
                // This notification is OPEN_OR_NEW_PROJECT, which is at or above REFACTOR, so it
                // commits and sets HasChanges. The flag is cleared afterwards for that reason.
                _tbModel.NotifyChanged(ModelChangeType.OPEN_OR_NEW_PROJECT);
                // This must come after NotifyChanged. Otherwise the commit inside NotifyChanged
                // would leave a fresh project marked as modified.
                DataAccessManager.GetInstance().ProjectHasChanges = false;
            }

            /// <summary>
            /// Switch the system over to a project of type EXISTING saved file name passed.
            /// </summary>
            /// <param name="name">The name of the file to open.</param>
            public void OpenProject(string name)
            {
                try
                {
                    // If this throws, the status and loaded name keep their previous values,
                    // because they are set only after the open succeeds.
                    DataAccessManager.GetInstance().OpenProject(name);
                    _projectStatus = ProjectStatus.EXISTING;
                    _loadedProject = name;
                }
                catch (AppException ae)
                {
                   // Subscribers are still told the project scope changed, because a failed open
                   // may have disturbed the data they hold.
                   _tbModel.NotifyChanged(ModelChangeType.OPEN_OR_NEW_PROJECT);
                   // This is cleared after the notification, which always marks the session
                   // changed for this change type.
                   DataAccessManager.GetInstance().ProjectHasChanges = false;
                   // `throw ae` resets the exception's stack trace to this line.
                   throw ae;
                }
                

               // The notify-then-clear order matters here for the same reason as in NewProject.
               _tbModel.NotifyChanged(ModelChangeType.OPEN_OR_NEW_PROJECT);
                DataAccessManager.GetInstance().ProjectHasChanges = false;
            }

            /// <summary>
            /// Save the project using the name desired.
            /// </summary>
            /// <param name="name"></param>
            public void SaveProject(string name)
            {
                // The status and name are updated only if the save does not throw.
                DataAccessManager.GetInstance().SaveProject(name);
                _projectStatus = ProjectStatus.EXISTING;
                _loadedProject = name;
                
                // OPEN_OR_NEW_PROJECT is used so that views refresh titles and file state. It also
                // commits, so the changes flag is cleared after it.
                _tbModel.NotifyChanged(ModelChangeType.OPEN_OR_NEW_PROJECT); 
                DataAccessManager.GetInstance().ProjectHasChanges = false;
            }

            /// <summary>
            /// Returns true if the current open session has changes in it.
            /// </summary>
            /// <returns>true if the current open session has changes in it, false if the session is unchanged/up to date.</returns>
            public bool ProjectHasChanges()
            {
                return DataAccessManager.GetInstance().ProjectHasChanges;
            }
        }
        #endregion

        #region Data Facade
        /// <summary>
        /// This facade wraps bulk transfer of data into the current project. At present it offers
        /// only CSV task import.
        /// </summary>
        public class DataTransferFacade
        {
            private TimeboxerModel _tbModel;

            internal DataTransferFacade(TimeboxerModel model)
            {
                _tbModel = model;
            }

            /// <summary>
            /// Import tasks from a CSV string, where the tasks are to attach to the
            /// timebox identified by an id.
            /// </summary>
            /// <param name="tasks">CSV strucutred data containing the tasks to import.</param>
            /// <param name="timeboxId">The timebox to import the tasks to.</param>
            public void ImportTasksFromString(string tasks, int timeboxId)
            {
                ITimeboxDAO tDao = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();
                // If the id matches no timebox, the null value is passed on to the importer
                // unchanged.
                Timebox tb = tDao.GetEntityById<Timebox>(timeboxId);

                DataTransfer.Importer importer = new DataTransfer.Importer(_tbModel);
                importer.ImportTasksFromString(tasks, tb);

                // The unit of work is ended before notifying, so the REFACTOR commit and the
                // refresh see every imported task.
                DataAccessManager.GetInstance().CurrentSession.EndUOW();
                _tbModel.NotifyChanged(ModelChangeType.REFACTOR);
            }
        }
        #endregion

        #region TimeboxFacade
        /// <summary>
        /// The <see cref="TimeboxFacade"/> handles the exchange of timebox and timebox
        /// methods-required information between the Controller and Model.
        /// </summary>
        public class TimeboxFacade
        {

            private TimeboxerModel _tbModel;

            internal TimeboxFacade(TimeboxerModel model)
            {
                _tbModel = model;
            }

            /// <summary>
            /// Return a list of non-leaf timeboxes with parentId as parent to the list, as well
            /// as all those below that are leaf timeboxes wrapped up in CompositeTimeboxs as Project DTO children. 
            /// </summary>
            public IList<TimeboxDTO> CascadedGetTimeboxes(int timeboxId)
            {
                // This method reuses the list returned here and appends to it. The result
                // therefore holds direct children first, then their descendants depth-first.
                IList<TimeboxDTO> tbs = GetTimeboxes(timeboxId);

                IList<TimeboxDTO> newTbs = new List<TimeboxDTO>();
                foreach (TimeboxDTO tb in tbs)
                    if (tb.GetType() == typeof(CompositeTimeboxDTO))
                    {
                        IList<TimeboxDTO> tmpTbs = CascadedGetTimeboxes(tb.Id);
                        foreach (TimeboxDTO tmpTb in tmpTbs)
                        {
                            newTbs.Add(tmpTb);
                        }
                    }
                // Descendants are gathered in a separate list and then appended, because adding to
                // tbs while enumerating it would throw.
                foreach (TimeboxDTO newTb in newTbs)
                    tbs.Add(newTb);

                return tbs;
            }

            /// <summary>
            /// Retrieve a list of active, non-leaf timeboxes with parentId as parent to the list.
            /// </summary>
            public IList<TimeboxDTO> GetTimeboxes(int parentId)
            {
                ITimeboxDAO tbDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();

                IList<TimeboxDTO> tboxes = new List<TimeboxDTO>();
                // Every child is returned. The DAO decides whether inactive or leaf timeboxes are
                // included.
                IList<Timebox> tmpTBoxes = tbDAO.GetChildTimeboxes(parentId);
                foreach (Timebox tb in tmpTBoxes)
                {
                    tboxes.Add((TimeboxDTO)tb.DTO);
                }

                // Each facade call ends its own unit of work before returning DTOs, so callers
                // never hold live entities.
                DataAccessManager.GetInstance().CurrentSession.EndUOW();
                return tboxes;
            }

            /// <summary>
            /// Get a specific timebox by its ID. Passing an id of 0 results in a Project
            /// type (which extends <see cref="DomainEntities.Timebox"/>) with negative Id.
            /// </summary>
            /// <param name="timeboxId">The timebox to return.</param>
            /// <returns>A <see cref="TimeboxDTO"/>(or subclass) describing the requested timebox.</returns>
            public TimeboxDTO GetTimebox(int timeboxId)
            {
                ITimeboxDAO tbDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();

                TimeboxDTO tb = null;
                // Id 0 is reserved for the project root. It is looked up as a Project rather than
                // a Timebox.
                if (timeboxId != 0)
                {
                    Timebox timebox = tbDAO.GetEntityById<Timebox>(timeboxId);
                    tb = (timebox == null) ? null : (TimeboxDTO)timebox.DTO;
                }
                else
                {
                    // Unlike the branch above, this has no null check. A missing project throws
                    // here.
                    tb = (TimeboxDTO)tbDAO.GetEntityById<Project>(timeboxId).DTO;
                }

                DataAccessManager.GetInstance().CurrentSession.EndUOW();
                return tb;
            }

            /// <summary>
            /// Get the working day listing for a timebox.
            /// </summary>
            /// <param name="timeboxId">The timebox to return.</param>
            /// <returns>A <see cref="TimeboxWorkingDaysDTO"/>.</returns>
            public TimeboxWorkingDaysDTO GetTimeboxWorkingDays(int timeboxId)
            {
                ITimeboxDAO tbDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();

                Timebox tb = tbDAO.GetEntityById<Timebox>(timeboxId);

                // A missing timebox gives null rather than an exception.
                TimeboxWorkingDaysDTO wdDTO = (tb == null) ? null : new TimeboxWorkingDaysDTO(tb.Id, tb.WorkingWeek, tb.NonWorkingDays);

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return wdDTO;
            }

            /// <summary>
            /// Retrieve the metrics for a given timebox.
            /// </summary>
            public TimeboxMetricsDTO GetTimeboxMetrics(int timeboxId)
            {

                ITimeboxDAO tbDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();

                Timebox tb = tbDAO.GetEntityById<Timebox>(timeboxId);

                TimeboxMetricsDTO met = (tb == null) ? null : tb.MetricsDTO;

                DataAccessManager.GetInstance().CurrentSession.EndUOW();
                return met;
            }

            /// <summary>
            /// Update the working days of the timebox.
            /// </summary>
            /// <param name="wdDto"></param>
            public void UpdateTimeboxWorkingDays(TimeboxWorkingDaysDTO wdDto)
            {
                ITimeboxDAO tbDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();
                // There is no null check. An unknown id throws at the next line.
                Timebox timebox = tbDAO.GetEntityById<Timebox>(wdDto.Id);

                // The incoming days are copied into a fresh LinkedHashSet, replacing the entity's set
                // rather than editing it, and duplicates are dropped.
                timebox.NonWorkingDays = new LinkedHashSet<DateTime>(wdDto.NonWorkingDays);
                timebox.WorkingWeek = wdDto.WorkingWeek;

                DataAccessManager.GetInstance().CurrentSession.EndUOW();
                _tbModel.NotifyChanged(ModelChangeType.UPDATE);
            }

            /// <summary>
            /// Create a new timebox of type LEAF or COMPOSITE with a given parent. If
            /// the given parent is 0 or null, the timebox will be placed as toplevel
            /// (child of a project type). An empty string is taken by any of the properties
            /// of the <see cref="TimeboxDTO"/> that can init to null.
            /// </summary>
            /// <returns>A reference back to the <see cref="TimeboxDTO"/> that was passed in.</returns>
            public TimeboxDTO CreateNewTimebox(TimeboxType type, int parentId)
            {
                Timebox timebox;

                Timebox parentT = null;
                ITimeboxDAO tbDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();

                // Parent id 0 means no parent, so the timebox becomes top level under the project.
                if (parentId != 0)
                {
                    parentT = tbDAO.GetEntityById<Timebox>(parentId);
                }

                // This is true when the parent's type is LeafTimebox or a base of it. Such a
                // parent is dropped, and the new timebox is placed at top level instead of under a
                // leaf.
                if (parentT != null && parentT.GetType().IsAssignableFrom(typeof(LeafTimebox)))
                {// Enforce a no-mix leaf/child
                    parentT = null;
                }

                if (type == TimeboxType.LEAF)
                {
                    timebox = new LeafTimebox(parentT);
                }
                else if (type == TimeboxType.COMPOSITE)
                {
                    timebox = new CompositeTimebox(parentT);
                }
                else
                {
                    // Any TimeboxType other than LEAF or COMPOSITE is rejected before anything is
                    // saved.
                    throw new UnrecognisedTimeboxException("Could not create timebox");
                }

                tbDAO.SaveTimebox(timebox);
                // Here the notification comes before EndUOW, unlike most methods in this file. The
                // REFACTOR commit happens inside the open unit of work.
                _tbModel.NotifyChanged(ModelChangeType.REFACTOR);
                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return (TimeboxDTO)timebox.DTO;
            }

            /// <summary>
            /// Update a timebox.
            /// </summary>
            /// <param name="tbDto">The timebox to update.</param>
            /// <exception cref="DateSenseCheckException">A date for the new timebox's start or end does not make sense.</exception>
            public void UpdateTimebox(TimeboxDTO tbDto)
            {
                ITimeboxDAO tbDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();

                // This starting value is always overwritten in the branches below.
                ModelChangeType mct = ModelChangeType.RENAME;

                try
                {

                    // Id 0 edits the project root. Only its name, dates and notes are copied, with
                    // no parent handling.
                    if (tbDto.Id == 0)
                    {
                        Project project = tbDAO.GetEntityById<Project>(tbDto.Id);

                        if (project.Name != tbDto.Title)
                        {
                            mct = ModelChangeType.RENAME;
                        }
                        else { mct = ModelChangeType.UPDATE; }

                        project.Name = tbDto.Title;
                        project.StartDate = tbDto.StartDate;
                        project.EndDate = tbDto.EndDate;
                        project.Notes = tbDto.Notes;

                        tbDAO.SaveProject(project);

                    }
                    else
                    {
                        Timebox tb = tbDAO.GetEntityById<Timebox>(tbDto.Id);

                        // A parent change is detected in both directions, from none to some and
                        // from one parent to another. Either case ranks as REFACTOR so that trees
                        // rebuild.
                        if ((tb.ParentTimebox == null && tbDto.ParentId != 0) || (tb.ParentTimebox != null && tb.ParentTimebox.Id != tbDto.ParentId))
                        {
                            // Checks run from most to least severe, and the first match wins: a
                            // parent change outranks a title change.
                            mct = ModelChangeType.REFACTOR; // Need a refresh if the parent changed...
                        }
                        else if (tb.Title != tbDto.Title)
                        {
                            mct = ModelChangeType.RENAME;
                        }
                        else { mct = ModelChangeType.UPDATE; }

                        tb.Title = tbDto.Title;
                        tb.Objective = tbDto.Objective;

                        // This is fine because of the fact that the new timebox is created with 
                        // start and enddate to todays date, so they could be reversed
                        if (tb.EndDate < tbDto.StartDate)
                        {
                            // For SENSE.
                            tb.EndDate = tbDto.EndDate;
                            // When the new start is after the old end, the end is assigned first.
                            // This avoids a moment where start is later than end, which the
                            // setters could reject with DateSenseCheckException.
                            tb.StartDate = tbDto.StartDate;
                        }
                        else
                        {
                            // In the normal order, start is set before end.
                            tb.StartDate = tbDto.StartDate;
                            tb.EndDate = tbDto.EndDate;
                        }
                        tb.Notes = tbDto.Notes;
                        // ParentId 0 resolves through the DAO. This relies on the lookup of 0
                        // giving no timebox, which makes the timebox top level.
                        tb.ParentTimebox = tbDAO.GetEntityById<Timebox>(tbDto.ParentId);
                    }
                    DataAccessManager.GetInstance().CurrentSession.EndUOW();
                }
                catch (DateSenseCheckException dse)
                {
                    // On a date error, views are refreshed with RENAME, below the commit
                    // threshold, so fields already assigned are shown while the error propagates.
                    _tbModel.NotifyChanged(ModelChangeType.RENAME);
                    throw dse;
                }

                // The notification is sent only on success, at the severity worked out above.
                _tbModel.NotifyChanged(mct);
            }

            /// <summary>
            /// Delete a timebox. You should always prompt for confirmation for this
            /// operation before calling it.
            /// </summary>
            /// <param name="timeboxId">The timebox to delete.</param>
            public void DeleteTimebox(int timeboxId)
            {

                ITimeboxDAO tbDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();

                Timebox tb = tbDAO.GetEntityById<Timebox>(timeboxId);

                // If the id is unknown, tb is null and is handed to the DAO as is.
                tbDAO.DeleteTimebox(tb);

                DataAccessManager.GetInstance().CurrentSession.EndUOW();
                _tbModel.NotifyChanged(ModelChangeType.REFACTOR);
            }

            /// <summary>
            /// Change the <see cref="DTO.TimeboxStatus"/> of a timebox.
            /// </summary>
            /// <param name="timeboxId">The timebox to change .</param>
            /// <param name="newState">The new <see cref="DTO.TimeboxStatus"/> of the timebox.</param>
            public void ChangeTimeboxState(int timeboxId, TimeboxStatus newState)
            {
                // The project root (id 0) has no status that can change, so the call is silently
                // ignored.
                if (timeboxId == 0)
                    return;
                ITimeboxDAO tbDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();

                Timebox tb = tbDAO.GetEntityById<Timebox>(timeboxId);

                // Views are notified only on a real change. The widest change type is used, so
                // every view rebuilds and the session commits.
                if (tb.Status != newState)
                {
                    tb.Status = newState;

                    _tbModel.NotifyChanged(ModelChangeType.OPEN_OR_NEW_PROJECT);
                }

                DataAccessManager.GetInstance().CurrentSession.EndUOW();
            }

            /// <summary>
            /// Get the <see cref="ITimeboxPermissions"/> object for the current profile. Used to interrogate
            /// specific user interface and MBlaw control logic.
            /// </summary>
            /// <returns>An <see cref="ITimeboxPermissions"/> object for the current profile.</returns>
            public ITimeboxPermissions GetTimeboxPermissions()
            {
                ProfileController profileController = new ProfileController();
                return profileController.GetTimeboxPermissions();
            }
        }
        #endregion

        #region TaskFacade
        /// <summary>
        /// The <see cref="TaskFacade"/> handles the exchange of task and task
        /// methods-required information between the Controller and Model.
        /// </summary>
        public class TaskFacade
        {
            private TimeboxerModel _tbModel;

            #region Constructor
            /// <summary>
            /// TaskTree facade constructor.
            /// </summary>
            /// <param name="model">The model that the facade refers to.</param>
            internal TaskFacade(TimeboxerModel model)
            {
                _tbModel = model;
            }
            #endregion

            #region TaskFacade Getters

            #region TaskFacadeGetTasks
            /// <summary>
            /// Get all the tasks within a timebox, with the toplevel tasks being the
            /// children of a parent task whose id is passed as taskId.
            /// </summary>
            /// <param name="timeboxId">The timebox that we're interested in retrieving.</param>
            /// <param name="taskId">Either the parent task's Id (to get toplevel tasks within the task), or 0.
            /// With a parent task Id passed, tasks within timeboxId are returned with taskId as parent, 
            /// else all tasks within timeboxId are returned.</param>
            /// <returns>A list of tasks.</returns>
            public IList<TaskDTO> GetTasks(int timeboxId, int taskId)
            {

                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();
                ITimeboxDAO tDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();

                Timebox t = tDAO.GetEntityById<Timebox>(timeboxId);
                Task task = taskDAO.GetEntityById<Task>(taskId);

                IList<TaskDTO> taskDtos = new List<TaskDTO>();

                // Top level
                if (task == null && t != null)
                {
                    foreach (Task tT in t.GetRootLevelChildTasks())
                        taskDtos.Add((TaskDTO)tT.DTO); // Root level tasks for timeboxes must be root tasks
                }
                else
                {
                    // This branch is also taken when the timebox is missing. The DAO then receives
                    // a null timebox.
                    IList<Task> tmpTasks = taskDAO.GetTasks(t, task);
                    foreach (Task T in tmpTasks)
                    {
                        taskDtos.Add((TaskDTO)T.DTO);
                    }
                }
                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return taskDtos;
            }

            /// <summary>
            /// Get all, non-cascaded tasks contained within a timebox.
            /// </summary>
            /// <param name="timeboxId">The timebox to return tasks from.</param>
            /// <returns>A list of <see cref="TaskDTO"/> objects.</returns>
            public IList<TaskDTO> GetTasks(int timeboxId)
            {
                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();
                ITimeboxDAO tDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();

                Timebox t = tDAO.GetEntityById<Timebox>(timeboxId);

                IList<TaskDTO> taskDtos = new List<TaskDTO>();

                // Only direct members of the timebox are returned. For a cascade, see
                // CascadedGetTasks.
                IList<Task> tmpTasks = taskDAO.GetTasks(t);
                foreach (Task T in tmpTasks)
                {
                    taskDtos.Add((TaskDTO)T.DTO);
                }

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return taskDtos;
            }
            #endregion

            #region TaskFacadeCascadedGetTasks
            /// <summary>
            /// <para>Retrieve all tasks contained within a timebox identified by id as direct children
            /// of the task to retrieve identified by id. if <c>taskId</c> is 0, retrieve all root tasks contained within
            /// timebpx identified <c>timeboxId</c>.</para>
            /// <para>If timeboxId is 0, get all tasks within the project.</para>
            /// </summary>
            /// <param name="timeboxId">The timebox to get all tasks from.</param>
            /// <param name="taskId">The task to get child tasks from, if 0 get root tasks</param>
            /// <returns>A list of <see cref="TaskDTO"/> objects.</returns>
            public IList<TaskDTO> CascadedGetTasks(int timeboxId, int taskId)
            {

                ITimeboxDAO tbDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();
                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();
                IList<Task> tasks = null;

                IList<TaskDTO> taskDtos = new List<TaskDTO>();

                Timebox tb = tbDAO.GetEntityById<Timebox>(timeboxId);

                Task task = taskDAO.GetEntityById<Task>(taskId);

                // With no timebox (for example id 0), tasks come from the DAO filtered by the
                // parent task alone, which may be null.
                if (tb == null)
                {
                    tasks = taskDAO.GetTasks(task);
                }
                else
                {
                    tasks = tb.CascadedGetChildTasks();
                }

                if (task == null)
                {
                    foreach (Task T in tasks)
                    {
                        // With no parent task, a task counts as a root here if it has no parent.
                        // It also counts if its parent sits outside this timebox's subtree, so
                        // tasks whose parent lies elsewhere still show as roots.
                        if (T.ParentTask == null || !Timebox.IsTimeboxChild(tb, T.ParentTask.ParentTimebox))
                        {
                            taskDtos.Add((TaskDTO)T.DTO);
                        }

                    }
                }
                else
                {
                    foreach (Task T in tasks)
                    {
                        // This compares references. It relies on the session returning the same
                        // instance for the same id.
                        if (T.ParentTask == task)
                        {
                            taskDtos.Add((TaskDTO)T.DTO);
                        }
                    }
                }

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return taskDtos;
            }

            /// <summary>
            /// <para>Retrieve all tasks contained within a timebox identified by id as a child, not necessarily as
            /// a direct child.</para>
            /// <para>If timeboxId is 0, get all tasks within the project.</para>
            /// </summary>
            /// <param name="timeboxId">The timebox to get all tasks from.</param>
            /// <returns>A list of <see cref="TaskDTO"/> objects > 0 size.</returns>
            public IList<TaskDTO> CascadedGetTasks(int timeboxId)
            {
                ITimeboxDAO tbDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();
                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();

                IList<TaskDTO> taskDtos = new List<TaskDTO>();

                Timebox tb = tbDAO.GetEntityById<Timebox>(timeboxId);

                // A missing timebox, including id 0, means the whole project.
                if(tb == null)
                {
                    // get em all from the project
                    foreach(Task task in taskDAO.GetAllTasks())
                    {
                        taskDtos.Add((TaskDTO)task.DTO);
                    }
                }
                else
                {
                    // get em from the timebox
                    foreach (Task task in tb.CascadedGetChildTasks())
                    {
                        taskDtos.Add((TaskDTO)task.DTO);
                    }
                }

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return taskDtos;
            }
            #endregion

            #region TaskFacadeGetPermissions
            /// <summary>
            /// Get the <see cref="ITaskPermissions"/> object for the current profile. Used to interrogate
            /// specific user interface and MBlaw control logic.
            /// </summary>
            /// <returns>An <see cref="ITaskPermissions"/> object for the current profile.</returns>
            public ITaskPermissions GetTaskPermissions()
            {
                ProfileController profileController = new ProfileController();
                return profileController.GetTaskPermissions();
            }
            #endregion

            #region TaskFacadeGetTask
            /// <summary>
            /// Get a task as described by its id.
            /// </summary>
            /// <param name="taskId">The requested task's id.</param>
            /// <returns>the task specified by id taskId, or null if taskId is 0.</returns>
            public TaskDTO GetTask(int taskId)
            {
                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();


                Task T = taskDAO.GetEntityById<Task>(taskId);
                TaskDTO task = null;

                if (T != null)
                {
                    task = (TaskDTO)T.DTO;
                }

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return task;
            }
            #endregion

            #endregion

            #region TaskFacadeModifiers

            #region TaskFacadeUpdate

            /// <summary>
            /// <para>Update a task.</para>
            /// <para><b>Warning: MBlaw.</b></para>
            /// </summary>
            /// <param name="tDto">The task with new details to update. The Id that the DTO was derived from
            /// is used to locate the base task.</param>
            /// <param name="rDtoLst">A list of resources that have been committed to the task, or null if there have been no changes.</param>
            public void UpdateTask(TaskDTO tDto, IList<ResourceDTO> rDtoLst)
            {
                ModelChangeType mct = ModelChangeType.MODIFY;

                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();
                ITimeboxDAO timeboxDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();
                IResourceDAO resDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();

                Task T = taskDAO.GetEntityById<Task>(tDto.Id);

                if (T.MoSCoW != tDto.MoSCoW || T.Description != tDto.Description || T.InitialEstimate != tDto.InitialEstimate
                    || T.Notes != tDto.Notes || T.Closed != tDto.Closed || T.DsdmStage != tDto.DSDMStage)
                {
                    mct = ModelChangeType.UPDATE;
                }

                if (T.Name != tDto.Name)
                {
                    mct = ModelChangeType.RENAME;
                }
                if ((T.ParentTask != null && tDto.ParentTaskId != T.ParentTask.Id) || (T.ParentTask == null && tDto.ParentTaskId != 0))
                {
                    mct = ModelChangeType.REFACTOR;
                }
                if ((T.ParentTimebox != null && tDto.ParentTimeboxId != T.ParentTimebox.Id) || (T.ParentTimebox == null && tDto.ParentTimeboxId != 0))
                {
                    mct = ModelChangeType.REFACTOR;
                }

                // Handle resource allocations
                if (rDtoLst != null && T.ParentTimebox != null)
                {
                    // Comparing counts is a shortcut. A different size alone proves the committed
                    // resources changed.
                    if (rDtoLst.Count != T.ResourceCommitmentAllocations.Count) // size is a quick check here
                    {
                        // The change type is only raised, never lowered, so an earlier RENAME or
                        // REFACTOR is kept.
                        if (mct < ModelChangeType.UPDATE)
                            mct = ModelChangeType.UPDATE;
                    }
                    else
                    {
                        bool found;

                        foreach (ResourceDTO rDto in rDtoLst)
                        {
                            found = false;
                            // When the counts are equal, one requested resource with no matching
                            // allocation is enough to call it a change. Resources that are
                            // committed but not requested are not checked separately.
                            foreach (ResourceCommitmentTaskAllocation rcTa in T.ResourceCommitmentAllocations)
                            {
                                if (rcTa.ResourceCommitment.Resource.Id == rDto.Id)
                                {
                                    found = true; break;
                                }
                            }
                            if (!found)
                            {
                                // In both branches the loop stops at the first mismatch, because
                                // no further detail changes the result.
                                if (mct >= ModelChangeType.UPDATE)
                                    break;
                                else
                                    mct = ModelChangeType.UPDATE;
                                break;
                            }
                        }
                    }
                }

                // All fields are copied unconditionally. The change type above only decides how
                // loudly views are notified.
                T.MoSCoW = tDto.MoSCoW;
                T.Name = tDto.Name;
                T.Description = tDto.Description;
                T.InitialEstimate = tDto.InitialEstimate;
                T.Notes = tDto.Notes;
                T.Closed = tDto.Closed;
                T.DsdmStage = tDto.DSDMStage;
                // Id 0 gives no parent task or timebox, which detaches the task.
                T.ParentTask = taskDAO.GetEntityById<Task>(tDto.ParentTaskId);
                T.ParentTimebox = timeboxDAO.GetEntityById<Timebox>(tDto.ParentTimeboxId);

                // This is re-checked after ParentTimebox was reassigned. Resources are committed
                // only when the task ends up inside a timebox. Passing null for rDtoLst leaves the
                // commitments alone.
                if (rDtoLst != null && T.ParentTimebox != null)
                {
                    // MBlaw: Warning... with hibernation, if the last timebox get was the one with the resource and now it has been updated
                    // by some other operation that wasn't the resource getter to get the new version with T.commitmentAlloc.size > 0, we could
                    // be making a copy of the other timebox. A proper test should be done upstream to see if it is really the same timebox being
                    // saved, or a new copy of hibernation that differs in certain ways - i.e. this one is blank (as if it was fetched while changes
                    // were being committed :S )
                    IList<Resource> resources = new List<Resource>();
                    foreach (ResourceDTO rDto in rDtoLst)
                        resources.Add(resDAO.GetEntityById<Resource>(rDto.Id));
                    // The whole resource list is passed in one call, rather than one call per
                    // resource.
                    T.CommitResources(resources);
                }

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                _tbModel.NotifyChanged(mct);

            }
            #endregion

            #region CustomTaskAttributes
            /// <summary>
            /// Update the custom task attribute (name and/or data type).
            /// </summary>
            /// <param name="ctaDto">The custom task attribute to update.</param>
            public void UpdateCustomTaskAttribute(CustomTaskAttributeDTO ctaDto)
            {
                ITaskDAO tDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();

                CustomTaskAttribute cta = tDAO.GetEntityById<CustomTaskAttribute>(ctaDto.Id);

                cta.Name = ctaDto.Name;
                // No notification is sent here, so views learn about the change only on their next
                // read.
                cta.Type = ctaDto.Type;

                DataAccessManager.GetInstance().CurrentSession.EndUOW();
            }

           
            /// <summary>
            /// Update a custom task attribute value.
            /// </summary>
            /// <param name="ctavDto">The value to update and the new value to update it to.</param>
           /// <remarks>
           ///  <para>This method should be used instead of DeleteCTAValue then CreateCTAValue, because that way
           /// the task changes history will not be lost (cascading delete on deleting the CTA value).</para>
           /// </remarks>
            public void UpdateCTAValue(CustomTaskAttributeValueDTO ctavDto)
            {
                  ModelChangeType mct = ModelChangeType.MODIFY;

                  ITaskDAO tDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();

                  CustomTaskAttributeValue ctav = tDAO.GetEntityById<CustomTaskAttributeValue>(ctavDto.Id);


                // This throws if the stored value is null. Values are compared with Equals, so a
                // boxed value of another type counts as different.
                if(!ctav.Value.Equals(ctavDto.Value))
                  {
                      ctav.Value = ctavDto.Value;
                      // The value is updated in place, which keeps the task history tied to the
                      // value's row.
                      tDAO.SaveCustomTaskAttributeValue(ctav);
                      mct = ModelChangeType.UPDATE;
                  }

                DataAccessManager.GetInstance().CurrentSession.EndUOW();
                _tbModel.NotifyChanged(mct);
            }
            #endregion

            #region NewTask
            /// <summary>
            /// Create a new task, which defaults to being a top level child of timebox timeboxId (if timeboxId is not 0).
            /// </summary>
            /// <param name="timeboxId">The timebox to create the new task in, or 0 for none.</param>
            public TaskDTO CreateNewTask(int timeboxId, int parentTaskId, TaskType type)
            {
                Task T;
                Task parentT = null;
                Timebox parent = null;
                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();
                ITimeboxDAO timeboxDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();

                if (timeboxId != 0)
                {
                    parent = timeboxDAO.GetEntityById<Timebox>(timeboxId);
                }
                if (parentTaskId != 0)
                {
                    // A task is looked up through the timebox DAO. This works because
                    // GetEntityById is generic over the entity type.
                    parentT = timeboxDAO.GetEntityById<Task>(parentTaskId);
                }

                // Either parent may be null, giving a task with no timebox or no parent task.
                T = new Task(parent, parentT, type);
                taskDAO.SaveTask(T);

                _tbModel.NotifyChanged(ModelChangeType.REFACTOR);

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return (TaskDTO)T.DTO;
            }
            #endregion

            public void AssignResourceCommitment(int taskId, int resourceCommitmentId)
            {
                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();
                IResourceDAO resDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();

                Task T = taskDAO.GetEntityById<Task>(taskId);
                ResourceCommitment RC = resDAO.GetEntityById<ResourceCommitment>(resourceCommitmentId);
                T.AssignResourceCommitment(RC);

                DataAccessManager.GetInstance().CurrentSession.EndUOW();
                _tbModel.NotifyChanged(ModelChangeType.UPDATE);
            }

            public void UnassignResourceCommitment(int taskId, int resourceCommitmentId)
            {
                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();
                IResourceDAO resDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();

                Task T = taskDAO.GetEntityById<Task>(taskId);
                ResourceCommitment RC = resDAO.GetEntityById<ResourceCommitment>(resourceCommitmentId);
                T.UnassignResourceCommitment(RC);

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                _tbModel.NotifyChanged(ModelChangeType.UPDATE);
            }

            #region TaskFacadeDelete

            /// <summary>
            /// Delete a task specified by the arguments. The task's row in the metric history
            /// table DOES NOT get deleted.
            /// </summary>
            /// <param name="taskId">The task to delete.</param>
            public void DeleteTask(int taskId)
            {
                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();

                Task task = taskDAO.GetEntityById<Task>(taskId);

                taskDAO.DeleteTask(task);
                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                _tbModel.NotifyChanged(ModelChangeType.REFACTOR);
            }
            #endregion

            #region CTAs

            /// <summary>
            /// Delete a custom task attribute.
            /// </summary>
            /// <param name="ctaId">The CTA to delete.</param>
            public void DeleteCustomTaskAttribute(int ctaId)
            {
                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();

                CustomTaskAttribute cta = taskDAO.GetEntityById<CustomTaskAttribute>(ctaId);

                taskDAO.DeleteCustomTaskAttribute(cta);
                DataAccessManager.GetInstance().CurrentSession.EndUOW();
            }

            #endregion

            #region IRC Splitting

            /// <summary>
            /// Split a task into 3 tasks, Investigate, Refine, Consolidate, such that the 3 derive from the task
            /// specified. The sum of these tasks will be the identical task to the one passed in, minus ids, and
            /// probably two extra tasks of size 0 that are derived from the original REFINE and CONSOLIDATE tasks.
            /// </summary>
            /// <param name="taskDto">The task to split.</param>
            /// <exception cref="CantSplitDSDMTaskException">The task to be split is of a DSDM subtype.</exception>
            public void SplitTaskIntoIRC(TaskDTO taskDto)
            {
                ITaskDAO tDao = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();

                Task tOrig = tDao.GetEntityById<Task>(taskDto.Id);

                // Only plain tasks can be split. An existing DSDM stage task would otherwise nest
                // another triple.
                if (tOrig.DsdmStage != DsdmStage.NOT_DSDM)
                {
                    throw new CantSplitDSDMTaskException("");
                }
                else
                {

                    // Three clones are made so that each stage starts from the original's values,
                    // as the summary describes.
                    Task investigate = (Task)tOrig.Clone();
                    Task refine = (Task)tOrig.Clone();
                    Task consolidate = (Task)tOrig.Clone();

                    investigate.DsdmStage = DsdmStage.INVESTIGATE;
                    refine.DsdmStage = DsdmStage.REFINE;
                    consolidate.DsdmStage = DsdmStage.CONSOLIDATE;

                    // Setup parent tasks
                    investigate.ParentTask = tOrig;
                    refine.ParentTask = tOrig;
                    consolidate.ParentTask = tOrig;

                    // Save to DAO
                    tDao.SaveTask(investigate);
                    tDao.SaveTask(refine);
                    tDao.SaveTask(consolidate);

                    _tbModel.NotifyChanged(ModelChangeType.REFACTOR);

                    DataAccessManager.GetInstance().CurrentSession.EndUOW();
                }

            }

            #endregion

            #endregion

            #region Custom Task Attributes
            /// <summary>
            /// Get all the custom task attributes.
            /// </summary>
            public IList<CustomTaskAttributeDTO> GetCustomTaskAttributes()
            {
                IList<CustomTaskAttributeDTO> custTaskAtts = new List<CustomTaskAttributeDTO>();
                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();

                // Unlike the other getters, this one does not end the unit of work.
                foreach (CustomTaskAttribute cta in taskDAO.GetAllCustomTaskAttributes())
                {
                    custTaskAtts.Add((CustomTaskAttributeDTO)cta.DTO);
                }

                return custTaskAtts;
            }

            /// <summary>
            /// Create a new custom task attribute.
            /// </summary>
            /// <param name="name">The display name.</param>
            /// <param name="type">The type, as per <see cref="CustomTaskAttribute.AttributeType"/>, i.e. typeof(decimal).</param>
            public CustomTaskAttributeDTO CreateNewCustomTaskAttribute(string name, Type type)
            {
                CustomTaskAttribute cta;

                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();


                cta = new CustomTaskAttribute(name, type);
                // Create persistence
                taskDAO.SaveCustomTaskAttribute(cta);

                // Creating an attribute sends no notification, as with the update and delete.
                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return (CustomTaskAttributeDTO)cta.DTO;
            }

            /// <summary>
            /// Retrieve all the custom task attribute values that are attached on that task attribute.
            /// </summary>
            /// <param name="ctaDto">The custom task attribute type to find values for.</param>
            /// <returns>A list of DTOs.</returns>
            public IList<CustomTaskAttributeValueDTO> GetCTAValues(CustomTaskAttributeDTO ctaDto)
            {
                IList<CustomTaskAttributeValueDTO> ctavDtos = new List<CustomTaskAttributeValueDTO>();

                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();
                CustomTaskAttribute cta = taskDAO.GetEntityById<CustomTaskAttribute>(ctaDto.Id);

                foreach (CustomTaskAttributeValue ctav in cta.AttributeValues)
                    ctavDtos.Add((CustomTaskAttributeValueDTO)ctav.DTO);

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return ctavDtos;
            }
            
            /// <summary>
            /// Retrieve all the custom task attribute values that are attached to that task.
            /// </summary>
            /// <param name="tDto">The task to retrieve the custom tasks attribute values for.</param>
            /// <returns>A list of DTOs.</returns>
            public IList<CustomTaskAttributeValueDTO> GetCTAValues(TaskDTO tDto)
            {
                IList<CustomTaskAttributeValueDTO> ctavDtos = new List<CustomTaskAttributeValueDTO>();

                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();
                Task t = taskDAO.GetEntityById<Task>(tDto.Id);

                foreach (CustomTaskAttributeValue ctav in t.CustomAttributeValues)
                    ctavDtos.Add((CustomTaskAttributeValueDTO)ctav.DTO);

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return ctavDtos;

            }

            /// <summary>
            /// Retrieves a custom task attribute value for a specific custom attribute and task.
            /// Only one CTA exists for a task/CTA key pair.
            /// </summary>
            /// <param name="taskId">The task to retrieve a value for.</param>
            /// <param name="ctaId">The CTA type to retrieve the value.</param>
            /// <returns>Null if the value hasn't been set, informing the UI to set the value.</returns>
            public CustomTaskAttributeValueDTO GetCTAValue(int taskId, int ctaId)
            {
                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();
                Task t = taskDAO.GetEntityById<Task>(taskId);
                CustomTaskAttribute cta = taskDAO.GetEntityById<CustomTaskAttribute>(ctaId);

                // There is at most one value per task and attribute pair. Null means none has been
                // set yet.
                CustomTaskAttributeValue ctav = taskDAO.GetCustomTaskAttributeValue(t, cta);

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                if (ctav != null)
                    return (CustomTaskAttributeValueDTO)ctav.DTO;

                return null;
            }

            /// <summary>
            /// Retrieve a specific CTA Value.
            /// </summary>
            /// <param name="ctavId">The id of the CTA Value.</param>
            /// <returns>A DTO object.</returns>
             public CustomTaskAttributeValueDTO GetCTAValue(int ctavId)
            {
                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();
                CustomTaskAttributeValue ctav = taskDAO.GetEntityById<CustomTaskAttributeValue>(ctavId);

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                if (ctav != null)
                    return (CustomTaskAttributeValueDTO)ctav.DTO;

                return null;
            }

            #endregion

        }
        #endregion

        #region MentorFacade
        /// <summary>
        /// Handles messaging with the controller about the <see cref="Mentor.MentorController"/>
        /// </summary>
        public class MentorFacade
        {
            private TimeboxerModel _tbModel;

            /// <summary>
            /// Event handler for alert actions.
            /// </summary>
            public event MentorEventHandler MentorActionAlert;

            /// <summary>
            /// Event handler for question actions.
            /// </summary>
            public event MentorEventHandler MentorActionQuestion;

            /// <summary>
            /// Event handler for ticker actions. 
            /// </summary>
            public event MentorEventHandler MentorActionTicker;

            internal MentorFacade(TimeboxerModel model)
            {
                _tbModel = model;
                // The mentor singleton is pointed at this facade. Building a second model takes
                // over its messages.
                MentorController.GetInstance().MentorFacade = this;

                // Copout - to avoid having to check if a handler exists prior to calling them
                MentorActionAlert += MentorFacade_MentorActionAlert;
                MentorActionQuestion += MentorFacade_MentorActionQuestion;
                MentorActionTicker += MentorFacade_MentorActionTicker;

            }

            #region Cosmetic Event Handler copouts

            private void MentorFacade_MentorActionTicker(object sender, MentorEventArgs e) { }
            private void MentorFacade_MentorActionQuestion(object sender, MentorEventArgs e) { }
            private void MentorFacade_MentorActionAlert(object sender, MentorEventArgs e) { }

            #endregion

            /// <summary>
            /// Each Raise method gives back the Continue flag as subscribers left it. This lets the
            /// user interface veto the action that triggered the message.
            /// </summary>
            internal bool RaiseMentorActionAlert(Mentor.MentorAction ma)
            {
                MentorEventArgs mea = new MentorEventArgs(ma.Message, ma.Trigger);

                MentorActionAlert(this, mea);

                return mea.Continue;
            }

            internal bool RaiseMentorActionQuestion(Mentor.MentorAction ma)
            {
                MentorEventArgs mea = new MentorEventArgs(ma.Message, ma.Trigger);
                MentorActionQuestion(this, mea);
                return mea.Continue;
            }

            internal bool RaiseMentorActionTicker(Mentor.MentorAction ma)
            {
                MentorEventArgs mea = new MentorEventArgs(ma.Message, ma.Trigger);

                MentorActionTicker(this, mea);

                return mea.Continue;
            }
        }
        #endregion

        #region ResourceFacade

        /// <summary>
        /// The <see cref="ResourceFacade"/> handles the exchange of resource and resource
        /// methods-required information between the Controller and Model.
        /// </summary>
        public class ResourceFacade
        {
            private TimeboxerModel _tbModel;

            /// <summary>
            /// Event wire-up for model use.
            /// </summary>
            public event AddingResourceEventHandler AddingResource;
            
            internal ResourceFacade(TimeboxerModel model)
            {
                _tbModel = model;
                // Copout - to avoid having to check if an event handler exists...
                AddingResource += ResourceFacade_AddingResource;
            }

            /// <summary>
            /// Deletes a resource.
            /// </summary>
            /// <param name="resourceId">The resource to delete.</param>
            public void DeleteResource(int resourceId)
            {
                IResourceDAO rDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();
               
                Resource r = rDAO.GetEntityById<Resource>(resourceId);
                
                // Don't actually delete, to allow resource commitment history to remain
                r.Active = false;
                rDAO.SaveResource(r);
                DataAccessManager.GetInstance().CurrentSession.EndUOW();
                _tbModel.NotifyChanged(ModelChangeType.REFACTOR);
            }

            /// <summary>
            /// Retrieve a resource given its id.
            /// </summary>
            /// <param name="resourceId"> The id of the resource to retrieve.</param>
            /// <returns>Null if the resource doesn't exist, a <see cref="ResourceDTO"/> otherwise.</returns>
            public ResourceDTO GetResource(int resourceId)
            {
                IResourceDAO rDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();

                Resource r = rDAO.GetEntityById<Resource>(resourceId);

                ResourceDTO rDto = (r == null) ? null : (ResourceDTO)r.DTO;

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return rDto;
            }

            /// <summary>
            /// Retrieve a resource by it's name, or null if it doesn't
            /// exist.
            /// </summary>
            /// <param name="shortName">The full name of the resource to return.</param>
            /// <returns>A reference to the resource requested.</returns>
            public ResourceDTO GetResource(String shortName)
            {
                IResourceDAO rDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();
                // The DAO lookup runs twice: once to test for null and once to read it.
                ResourceDTO rDto = (rDAO.GetResource(shortName)==null) ? null : (ResourceDTO)rDAO.GetResource(shortName).DTO;
                DataAccessManager.GetInstance().CurrentSession.EndUOW();
                
                return rDto;
            }

            /// <summary>
            /// Return all available resources that have access to all the timeboxes decended from
            /// the timebox identified with the passed in id.
            /// </summary>
            /// <param name="timeboxId">The timebox to use as a scope for the permissible resources.</param>
            public IList<ResourceDTO> CascadedGetResources(int timeboxId)
            {
                ITimeboxDAO tbDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();
                IResourceDAO rDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();

                IList<ResourceDTO> resources = new List<ResourceDTO>();

                Timebox tb = tbDAO.GetEntityById<Timebox>(timeboxId);

                if (tb == null)
                {
                    foreach (Resource r in rDAO.GetAllResources())
                    {
                        resources.Add((ResourceDTO)r.DTO);
                    }
                }
                else
                {
                    foreach (Resource r in tb.CascadedGetResources())
                    {
                        resources.Add((ResourceDTO)r.DTO);
                    }
                }

                DataAccessManager.GetInstance().CurrentSession.EndUOW();
                
                return resources;
            }

            /// <summary>
            /// Create a new, empty resource.
            /// </summary>
            /// <param name="rDto"></param>
            /// <returns></returns>
            /// <exception cref="ResourceAlreadyExistsException">When a resource already exists with a given name.</exception>
            public ResourceDTO CreateNewResource(ResourceDTO rDto)
            {
                IResourceDAO rDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();
                // The uniqueness check is on FullName, although the message mentions short names.
                if (rDAO.GetResource(rDto.FullName) != null)
                {
                    throw new ResourceAlreadyExistsException("Resources must have distinct short names");
                }

                Resource resource = new Resource(rDto.FullName);
                rDAO.SaveResource(resource);
                
                _tbModel.NotifyChanged(ModelChangeType.REFACTOR);
                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return (ResourceDTO)resource.DTO;
            }

            /// <summary>
            /// Update the resource details.
            /// </summary>
            /// <param name="rcDto">The resource is derived from this object.</param>
            public void UpdateResource(ResourceDTO rcDto)
            {
                ModelChangeType mct = ModelChangeType.MODIFY;

                IResourceDAO rDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();

                Resource resource = rDAO.GetEntityById<Resource>(rcDto.Id);

                // Only the name is copied. With no rename, the notification is a plain MODIFY.
                if (resource.FullName != rcDto.FullName)
                {
                    resource.FullName = rcDto.FullName;
                    mct = ModelChangeType.RENAME;
                }

                DataAccessManager.GetInstance().CurrentSession.EndUOW();
                _tbModel.NotifyChanged(mct);
            }

            /// <summary>
            /// Retrieve all resources within the scope of a particular timebox.
            /// </summary>
            /// <param name="timeboxScope"></param>
            /// <returns></returns>
            /// <remarks>
            /// <para>DEPRECATED -> USE CascadedGetResources()!</para>
            /// </remarks>
            public IList<ResourceDTO> GetResources(int timeboxScope)
            {
                IResourceDAO rDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();
                ITimeboxDAO tbDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();

                IList<ResourceDTO> resources = new List<ResourceDTO>();

                Timebox tb = tbDAO.GetEntityById<Timebox>(timeboxScope);

                if (tb == null)
                {
                    foreach (Resource r in rDAO.GetAllResources())
                    {
                        resources.Add((ResourceDTO)r.DTO);
                    }
                }
                else
                {
                    foreach (Resource r in tb.CascadedGetResources())
                    {
                        resources.Add((ResourceDTO)r.DTO);
                    }
                }
                
                DataAccessManager.GetInstance().CurrentSession.EndUOW();
                return resources;
            }

            internal void OnAddingResource(AddingResourceEventArgs e)
            {
                // The empty handler keeps AddingResource non-null, so this call needs no check.
                AddingResource(this, e);
            }

            /// <summary>
            /// Cosmetic :(
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void ResourceFacade_AddingResource(object sender, AddingResourceEventArgs e) { }

            #region ResourceCommitment Methods

            /// <summary>
            /// Update the details of the passed resource commitment.
            /// </summary>
            /// <param name="rcDto">The commitment to compare with its original copy.</param>
            public void UpdateResourceCommitment(ResourceCommitmentDTO rcDto)
            {
                IResourceDAO rDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();
                ResourceCommitment rcOrig = rDAO.GetEntityById<ResourceCommitment>(rcDto.Id);

                rcOrig.Availability = rcDto.Availability;

                DataAccessManager.GetInstance().CurrentSession.EndUOW();
                _tbModel.NotifyChanged(ModelChangeType.UPDATE);
            }

            /// <summary>
            /// Create a new resource commitment, causing a task composite to retrieve and
            /// update metrics also.
            /// </summary>
            /// <param name="resourceId">The id of the resource</param>
            /// <param name="timeboxId">The id of the timebox.</param>
            public ResourceCommitmentDTO CreateNewResourceCommitment(int resourceId, int timeboxId)
            {
                ResourceCommitment rC;
                Timebox timebox = null;
                Resource resource = null;
                IResourceDAO rDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();
                ITimeboxDAO tbDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();

                if (timeboxId != 0)
                {
                    timebox = tbDAO.GetEntityById<Timebox>(timeboxId);
                }

                if (resourceId != 0)
                {
                    resource = rDAO.GetEntityById<Resource>(resourceId);
                }

                // The DAO returns the commitment for this pair. A null timebox or resource passes
                // through when an id is 0. The result is dereferenced without a null check.
                rC = rDAO.GetResourceCommitment(timebox, resource);

                _tbModel.NotifyChanged(ModelChangeType.REFACTOR);
                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return (ResourceCommitmentDTO)rC.DTO;
            }

            /// <summary>
            /// Remove a resource commitment.
            /// </summary>
            /// <param name="resourceCommitmentId"> The Id of the resource commitment to remove.</param>
            public void DeleteResourceCommitment(int resourceCommitmentId)
            {
                IResourceDAO rDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();

                ResourceCommitment rC = rDAO.GetEntityById<ResourceCommitment>(resourceCommitmentId);

                rDAO.DeleteResourceCommitment(rC);
                DataAccessManager.GetInstance().CurrentSession.EndUOW();
                
                _tbModel.NotifyChanged(ModelChangeType.REFACTOR);
            }

            /// <summary>
            /// Retrieve a resource commitment by its id.
            /// </summary>
            /// <param name="resourceCommitmentId">Resource Commitment</param>
            /// <returns>The <see cref="ResourceCommitmentDTO"/> or null if it doesn't exist.</returns>
            public ResourceCommitmentDTO GetResourceCommitment(int resourceCommitmentId)
            {
                IResourceDAO rDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();
                ResourceCommitment rC = rDAO.GetEntityById<ResourceCommitment>(resourceCommitmentId);
                ResourceCommitmentDTO rcDto = null;

                if(rC != null)
                {
                    rcDto = (ResourceCommitmentDTO)rC.DTO;
                }

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return rcDto;
            }

            /// <summary>
            /// Retrives the resource commitment between the given timebox and resource.
            /// </summary>
            /// <param name="timeboxId">The id of the timebox.</param>
            /// <param name="resourceId">The id of the resource.</param>
            /// <returns>Null if no commitment exists, otherwise the requested commitment object.</returns>
            public ResourceCommitmentDTO GetResourceCommitment(int timeboxId, int resourceId)
            {
                IResourceDAO rDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();
                ITimeboxDAO tbDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();

                ResourceCommitment rC = rDAO.GetResourceCommitment(
                    tbDAO.GetEntityById<Timebox>(timeboxId),
                    rDAO.GetEntityById<Resource>(resourceId));

                ResourceCommitmentDTO rcDto = null;

                if (rC != null)
                {
                    rcDto = (ResourceCommitmentDTO)rC.DTO;
                }
                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return rcDto;
            }

            /// <summary>
            /// Retrieve all resource commitments of a given task.
            /// </summary>
            /// <param name="taskId">The id of the task for which to return commitments.</param>
            /// <returns>A list of Resource Commitment DTO objects.</returns>
            public IList<ResourceCommitmentDTO> GetResourceCommitments(int taskId)
            {
                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();

                IList<ResourceCommitmentDTO> rcDtos = new List<ResourceCommitmentDTO>();

                foreach (ResourceCommitment rc in (taskDAO.GetEntityById<Task>(taskId)).GetResourceCommitments())
                {
                    rcDtos.Add((ResourceCommitmentDTO)rc.DTO);
                }

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return rcDtos;
            }

            /// <summary>
            /// Retrieve all resource commitments in a given timebox.
            /// </summary>
            /// <param name="timebox">The timebox for which to return commitments.</param>
            /// <returns>A list of Resource Commitment DTO objects.</returns>
            public IList<ResourceCommitmentDTO> GetResourceCommitments(TimeboxDTO timebox)
            {
                IList<ResourceCommitmentDTO> rcDtos = new List<ResourceCommitmentDTO>();

                // A null timebox gives an empty list rather than an exception.
                if (timebox == null)
                {
                    return rcDtos;
                }

                ITimeboxDAO tbDAO = DataAccessManager.GetInstance().CurrentSession.GetTimeboxDAO();

                Timebox tb = tbDAO.GetEntityById<Timebox>(timebox.Id);

                if (tb != null)
                {
                    foreach (ResourceCommitment rc in tb.CascadedGetResourceCommitments())
                        rcDtos.Add((ResourceCommitmentDTO)rc.DTO);
                }

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return rcDtos;

            }

            /// <summary>
            /// Get all modifiable resource commitment-task allocations for a given resource commitment.
            /// </summary>
            /// <returns>A collection of <see cref="ResourceCommitmentTaskAllocationDTO"/> objects.</returns>
            public IList<ResourceCommitmentTaskAllocationDTO> GetUpdatableResourceCommitmentTaskAllocations(ResourceCommitmentDTO rcDto)
            {
                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();

                ResourceCommitment rC = taskDAO.GetEntityById<ResourceCommitment>(rcDto.Id);

                IList<ResourceCommitmentTaskAllocationDTO> rDtos = new List<ResourceCommitmentTaskAllocationDTO>();

                foreach (ResourceCommitmentTaskAllocation rta in rC.TaskAllocations)
                {
                    // Allocations on derived tasks are left out because they are not edited
                    // directly.
                    if (!rta.Task.IsDerived)
                        rDtos.Add((ResourceCommitmentTaskAllocationDTO)rta.DTO);
                }

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return rDtos;
            }

            /// <summary>
            /// Get all modifiable resource commitment-task allocations for a given task.
            /// </summary>
            /// <returns>A collection of <see cref="ResourceCommitmentTaskAllocationDTO"/> objects.</returns>
            public IList<ResourceCommitmentTaskAllocationDTO> GetUpdatableResourceCommitmentTaskAllocations(TaskDTO taskDto)
            {
                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();

                IList<ResourceCommitmentTaskAllocationDTO> rDtos = new List<ResourceCommitmentTaskAllocationDTO>();

                foreach (ResourceCommitmentTaskAllocation rta in (taskDAO.GetEntityById<Task>(taskDto.Id)).ResourceCommitmentAllocations)
                {
                    if (!rta.Task.IsDerived)
                        rDtos.Add((ResourceCommitmentTaskAllocationDTO)rta.DTO);
                }

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return rDtos;
            }

            /// <summary>
            /// Get all the resource commitment-task allocations for a given task.
            /// </summary>
            /// <returns>A collection of <see cref="ResourceCommitmentTaskAllocationDTO"/> objects.</returns>
            public IList<ResourceCommitmentTaskAllocationDTO> GetResourceCommitmentTaskAllocations(TaskDTO taskDto)
            {
                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();

                IList<ResourceCommitmentTaskAllocationDTO> rDtos = new List<ResourceCommitmentTaskAllocationDTO>();

                foreach (ResourceCommitmentTaskAllocation rta in (taskDAO.GetEntityById<Task>(taskDto.Id)).ResourceCommitmentAllocations)
                {
                    rDtos.Add((ResourceCommitmentTaskAllocationDTO)rta.DTO);
                }

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return rDtos;
            }

            /// <summary>
            /// Get an existing resource commitment-task allocation.
            /// </summary>
            /// <returns>The requested <see cref="ResourceCommitmentTaskAllocationDTO"/> or null if no record exists.</returns>
            public ResourceCommitmentTaskAllocationDTO GetResourceCommitmentTaskAllocation(int taskId, int rcId)
            {

                IResourceDAO rDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();
                ITaskDAO taskDAO = DataAccessManager.GetInstance().CurrentSession.GetTaskDAO();

                ResourceCommitment rC = rDAO.GetEntityById<ResourceCommitment>(rcId);
                Task t = taskDAO.GetEntityById<Task>(taskId);

                // This goes through AllocateResourceCommitment, which may create the allocation
                // rather than only read it. Null is still handled.
                ResourceCommitmentTaskAllocation rta = rDAO.AllocateResourceCommitment(t, rC);

                ResourceCommitmentTaskAllocationDTO rtaDto = null;

                if (rta != null)
                {
                    rtaDto = (ResourceCommitmentTaskAllocationDTO)rta.DTO;
                }

                DataAccessManager.GetInstance().CurrentSession.EndUOW();

                return rtaDto;
            }

            /// <summary>
            /// Update a single resource commitment-task allocation.
            /// </summary>
            /// <param name="rctaDto">The DTO object to synch with the base object.</param>
            public void UpdateResourceCommitmentTaskAllocation(ResourceCommitmentTaskAllocationDTO rctaDto)
            {
                List<ResourceCommitmentTaskAllocationDTO> rctaDtos = new List<ResourceCommitmentTaskAllocationDTO>();
                rctaDtos.Add(rctaDto);
                // A single allocation is wrapped in a list, so one code path handles both cases.
                UpdateResourceCommitmentTaskAllocations(rctaDtos);
            }

            /// <summary>
            /// Update a list of resource commitment-task allocations. This method will also loop through and
            /// update metrics for the commitment-allocations ONLY. The metrics of the task itself will need
            /// to be updated.
            /// </summary>
            /// <param name="rctaDtos">A list of DTO objects to synchronise with their base objects.</param>
            public void UpdateResourceCommitmentTaskAllocations(IList<ResourceCommitmentTaskAllocationDTO> rctaDtos)
            {
                IResourceDAO rDAO = DataAccessManager.GetInstance().CurrentSession.GetResourceDAO();

                ResourceCommitmentTaskAllocation rtaOrig;
                foreach (ResourceCommitmentTaskAllocationDTO rta in rctaDtos)
                {
                    // Retrieve each base object from DAO
                    rtaOrig = rDAO.GetEntityById<ResourceCommitmentTaskAllocation>(rta.Id);

                    // update remaining
                    rtaOrig.UpdateMetrics(rta.ActualDurationWorked, rta.ActualDurationRemaining);
               }

                DataAccessManager.GetInstance().CurrentSession.EndUOW();
                // A single UPDATE is sent for the whole batch, after the unit of work ends.
                _tbModel.NotifyChanged(ModelChangeType.UPDATE);
              
                
            }
            #endregion
        }

        #endregion

    }
}
