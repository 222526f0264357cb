/*
 * Routes property-change notifications from domain entities to the mentor registered for that
 * entity type. It then forwards the resulting mentor action to the mentor facade, choosing the
 * facade method by action type. The single instance is created on first use. The facade must be
 * set before any alert, question or ticker action is raised, because it is dereferenced directly.
 */
using System;
using System.Collections.Generic;
using Unity.TimeboxerCore.DomainEntities;
using Unity.TimeboxerCore.DTO;

namespace Unity.TimeboxerCore.Mentor
{
    class MentorController
    {
        private IDictionary<Type, AbstractEntityMentor> _typeMentors;

        private TimeboxerModel.MentorFacade _mentorFacade;

        private static MentorController _theMentorController;

        private MentorController() : base()
        {
            _typeMentors = new Dictionary<Type, AbstractEntityMentor>();

            // Mentors are looked up by exact type, so a subclass of these types gets no mentor
            // unless it is registered here. The two timebox kinds each get their own TimeboxMentor
            // instance.
            _typeMentors[typeof(LeafTimebox)] = new TimeboxMentor(this);
            _typeMentors[typeof(CompositeTimebox)] = new TimeboxMentor(this);
            _typeMentors[typeof(Task)] = new TaskMentor(this);
        }

        internal static MentorController GetInstance()
        {
            if( _theMentorController == null)
            {
                _theMentorController = new MentorController();
            }

            return _theMentorController;
        }

        internal TimeboxerModel.MentorFacade MentorFacade
        {
            set
            {
                _mentorFacade = value;
            }
        }

        internal bool EntityPropChanged(Type entityType, string property, Object oldValue, Object newValue)
        {
            // This is called by domain entities, initiated by the DataAccess layer, on property changes

            if (this._typeMentors.ContainsKey(entityType))
            {
                AbstractEntityMentor entityMentor = null;

                entityMentor = this._typeMentors[entityType];
                return entityMentor.DoPropChangeMentoring(property, oldValue, newValue);
            }

            // Changes on types with no registered mentor return true.
            return true;
        }

        internal bool RaiseMentorAction(MentorAction ma)
        {
            switch (ma.ActionType)
            {
                case MentorActionType.ALERT:
                    return _mentorFacade.RaiseMentorActionAlert(ma);
                case MentorActionType.QUESTION:
                    return _mentorFacade.RaiseMentorActionQuestion(ma);
                case MentorActionType.TICKER:
                    return _mentorFacade.RaiseMentorActionTicker(ma);

            }

            // Action types other than alert, question and ticker return true without reaching the
            // facade.
            return true;
        }
    }
}
