using System;
using System.Collections;
using System.ComponentModel;
using System.Data;

namespace Unity.TimeboxerApp.GUI.Reporting
{
    /// <summary>
    /// The timebox status report: it holds the data set the form fills and hands it to the report
    /// viewer, which reads it as a list source (as a data set's own IListSource gives it).
    /// </summary>
    public class CrptTimeboxStatus : Component, IListSource
    {
        private DataSet _dataSource;

        public void SetDataSource(DataSet dataSet)
        {
            _dataSource = dataSet;
        }

        bool IListSource.ContainsListCollection
        {
            get { return true; }
        }

        IList IListSource.GetList()
        {
            return _dataSource == null ? null : ((IListSource)_dataSource).GetList();
        }
    }
}
