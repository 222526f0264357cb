/*
 * Builds a project entity from stored system parameters and can turn it back into them. The
 * constructor reads the name, start date, end date and notes through the current session's
 * parameter DAO, so a session must already exist. ToParameters fetches the same four parameters,
 * overwrites their values and returns them in a list; it does not save them itself. Dates are read
 * and written in en-GB format in both directions.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Collections;
using Unity.TimeboxerCore.DTO;
using Unity.TimeboxerCore.DataAccess;
using Unity.TimeboxerCore.Exceptions;

namespace Unity.TimeboxerCore.DomainEntities
{
    /// <summary>
    /// Project domain entity
    /// </summary>
  internal class Project : AbstractDomainEntity, INotable
  {    
    private string _name;
    private DateTime _startDate;
    private DateTime _endDate;
    private string _notes;
    private IList _attachments;

    public Project() 
    {
      CultureInfo mi = new CultureInfo("en-GB");
      IParameterDAO pDAO = DataAccessManager.GetInstance().CurrentSession.GetParameterDAO();
      _name = pDAO.GetParameter(ParameterType.PROJECT_NAME).Value;
      string sDate = (pDAO.GetParameter(ParameterType.PROJECT_START_DATE).Value); 
      // An empty start date becomes DateTime.MinValue and an empty end date becomes
      // DateTime.MaxValue, so an unset range is open at both ends. Any other text must parse as an
      // en-GB date, or Parse throws.
      if(sDate == "")
      {
        _startDate = DateTime.MinValue;
      }
      else
      {
        _startDate = DateTime.Parse(sDate, mi);
      }
      string eDate = (pDAO.GetParameter(ParameterType.PROJECT_END_DATE).Value);
      if (eDate == "")
      {
        _endDate = DateTime.MaxValue;
      }
      else
      {
        _endDate = DateTime.Parse(eDate, mi);
      }
      _notes = pDAO.GetParameter(ParameterType.PROJECT_NOTES).Value; 
      _attachments = new ArrayList();
      // Notes are defaulted to an empty string because ToParameters calls ToString on them, which
      // would throw on null.
      if (_notes == null) _notes = "";
    }    
    
    public string Name
    {
      get { return _name; }
      set { _name = value;}
    }       

    public string Notes
    {
      get { return _notes; }
      set { _notes = value;}
    }

    public IList Attachments
    {
      get { return _attachments; }
      set { _attachments = value;}
    }

    public DateTime StartDate
    {
      get { return _startDate; }
      set { _startDate = value;}
    }

    public DateTime EndDate
    {
      get { return _endDate; }
      set { _endDate = value;}
    }

    #region Implementation

    internal override AbstractDTO DTO
    {
      get { return new ProjectDTO(_name, _startDate, _endDate, _notes); }
    }

    internal IList<SystemParameter> ToParameters()
    {
      CultureInfo mi = new CultureInfo("en-GB");
      SystemParameter param;
      List<SystemParameter> paramLst = new List<SystemParameter>();
      IParameterDAO paramDAO = DataAccessManager.GetInstance().CurrentSession.GetParameterDAO();
      
      param = paramDAO.GetParameter(ParameterType.PROJECT_NAME);
      param.Value = _name;
      paramLst.Add(param);

      param = paramDAO.GetParameter(ParameterType.PROJECT_START_DATE);
      // An unset date is written back as the text of MinValue or MaxValue, not as an empty string.
      param.Value = _startDate.ToString(mi);
      paramLst.Add(param);

      param = paramDAO.GetParameter(ParameterType.PROJECT_END_DATE);
      param.Value = _endDate.ToString(mi);
      paramLst.Add(param);

      param = paramDAO.GetParameter(ParameterType.PROJECT_NOTES);
      param.Value = _notes.ToString();
      paramLst.Add(param);

      return paramLst;
    }
    #endregion
  }
}
