/*
 * Builds a project as a timebox DTO from a title, dates and notes, with fixed zero, empty, NONE
 * and NORMAL values for the other fields.
 */
using System;

namespace Unity.TimeboxerCore.DTO
{
	/// <summary>
	/// Summary description for ProjectDTO.
	/// </summary>
	public class ProjectDTO : TimeboxDTO
	{
		public ProjectDTO()
		{
		}
        public ProjectDTO(string title, DateTime startDate, DateTime endDate, string notes)
            : base(0, title, "", startDate, endDate, 0, notes, TimeboxStatus.NONE, 0, AlertStatus.NORMAL)
        {
        }
	}
}
