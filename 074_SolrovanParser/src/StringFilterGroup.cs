/*
 * Sorts a record into a MessagesType by asking four StringFilter instances in a fixed order:
 * Exclude, Error, Warning, Information. The first filter that answers Yes decides the type. The
 * constructors either compile the four filters from strings with one shared journal callback, or
 * take ready-made filters. Initialization then sets the flags and the name lists. The Getting
 * flags and the machine and source name lists are held and exposed as serializable properties, and
 * Result does not read them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Solrovan.Parser
{
	[Serializable]
	public class StringFilterGroup
	{
		private StringFilter pExcludeExp;
		private StringFilter pErrorExp;
		private StringFilter pWarningExp;
		private StringFilter pInformationExp;

		private Boolean pGettingError;
		private Boolean pGettingWarning;
		private Boolean pGettingInformation;

		private List<String> pFilterByMachineNames;
		private List<String> pFilterBySourceNames;

		private Boolean pIsFilterByMachineName;
		private Boolean pIsFilterBySourceNames;

		/// <summary>
		/// Stores the four filters as passed, nulls included. It turns all three Getting flags on
		/// and both name filters off, with new empty lists.
		/// </summary>
		private void Initialization(StringFilter exclude, StringFilter error, StringFilter warning, StringFilter info)
		{
			if (this.pExcludeExp != exclude)
			{
				this.pExcludeExp = exclude;
			}
			if (this.pErrorExp != error)
			{
				this.pErrorExp = error;
			}
			if (this.pWarningExp != warning)
			{
				this.pWarningExp = warning;
			}
			if (this.pInformationExp != info)
			{
				this.pInformationExp = info;
			}
			this.pGettingError = true;
			this.pGettingWarning = true;
			this.pGettingInformation = true;

			this.pFilterByMachineNames = new List<string>();
			this.pFilterBySourceNames = new List<string>();
			this.pIsFilterByMachineName = false;
			this.pIsFilterBySourceNames = false;
		}

		public StringFilterGroup(String exclude, String error, String warning, String info, InStatusJurnal status_jurnal)
		{
			StringFilter infoF;
			StringFilter warningF;
			StringFilter errorF;
			// Each filter gets its level here. An empty Exclude, Error or Warning string compiles
			// to a filter that never matches, while an empty Information string matches
			// everything.
			StringFilter excludeF = new StringFilter(MessagesType.Exclude, status_jurnal, exclude);
			errorF = new StringFilter(MessagesType.Error, status_jurnal, error);
			warningF = new StringFilter(MessagesType.Warning, status_jurnal, warning);
			infoF = new StringFilter(MessagesType.Information, status_jurnal, info);
			this.Initialization(excludeF, errorF, warningF, infoF);
		}

		/// <summary>
		/// The filters are taken as given: each keeps its own MsgType and callback, and any of them
		/// may be null.
		/// </summary>
		public StringFilterGroup(StringFilter exclude, StringFilter error, StringFilter warning, StringFilter info)
		{
			this.Initialization(exclude, error, warning, info);
		}

		public StringFilterGroup(InStatusJurnal status_jurnal)
		{
			StringFilter infoF;
			StringFilter warningF;
			StringFilter errorF;
			StringFilter excludeF = new StringFilter(MessagesType.Exclude, status_jurnal);
			errorF = new StringFilter(MessagesType.Error, status_jurnal);
			warningF = new StringFilter(MessagesType.Warning, status_jurnal);
			infoF = new StringFilter(MessagesType.Information, status_jurnal);
			this.Initialization(excludeF, errorF, warningF, infoF);
		}

		public StringFilterGroup()
		{
			StringFilter infoF;
			StringFilter warningF;
			StringFilter errorF;
			// With no callback, a failing expression still yields Error, but nothing is reported.
			StringFilter excludeF = new StringFilter(MessagesType.Exclude, null);
			errorF = new StringFilter(MessagesType.Error, null);
			warningF = new StringFilter(MessagesType.Warning, null);
			infoF = new StringFilter(MessagesType.Information, null);
			this.Initialization(excludeF, errorF, warningF, infoF);
		}

		public MessagesType Result(string record)
		{
			// Reading these three Expression values requires the filters to be non-null. If all
			// three texts are null or empty, Information is returned and Exclude is never
			// consulted.
			if (String.IsNullOrEmpty(this.pErrorExp.Expression) && String.IsNullOrEmpty(this.pWarningExp.Expression) && String.IsNullOrEmpty(this.pInformationExp.Expression))
			{
				GC.KeepAlive(this);
				return MessagesType.Information;
			}

			StringFilter infoF, warningF, errorF;
			StringFilter excludeF = this.pExcludeExp;
			// An Error answer counts as no match, so evaluation falls through to the next level.
			if (excludeF != null && excludeF.ExpResult(record) == StringFilterResult.Yes)
			{
				GC.KeepAlive(this);
				return MessagesType.Exclude;
			}
			errorF = this.pErrorExp;
			// Example with Error "fail", Warning "slow" and an empty Information. Record "Slow
			// FAIL" gets No from the empty Exclude, then Yes here by case-insensitive search, so
			// the result is Error. Record "ok" fails Error and Warning, and the empty Information
			// filter's "+" makes it Information.
			if (errorF != null && errorF.ExpResult(record) == StringFilterResult.Yes)
			{
				GC.KeepAlive(this);
				return MessagesType.Error;
			}
			warningF = this.pWarningExp;
			if (warningF != null && warningF.ExpResult(record) == StringFilterResult.Yes)
			{
				GC.KeepAlive(this);
				return MessagesType.Warning;
			}
			infoF = this.pInformationExp;
			if (infoF != null)
			{
				// A non-empty Information expression that does not match leaves the record
				// Unknown. With no Information filter at all, Information is returned.
				if (infoF.ExpResult(record) == StringFilterResult.Yes)
				{
					GC.KeepAlive(this);
					return MessagesType.Information;
				}
				else
					return MessagesType.Unknown;
			}
			else
				return MessagesType.Information;
		}

		/// <summary>
		/// StatusJurnalMethod is XmlIgnore, so filters read back by XmlSerializer have no callback
		/// until this is called. Every non-null filter receives the same one.
		/// </summary>
		public void SetInStatusJurnal(InStatusJurnal status_jurnal)
		{
			StringFilter infoF, warningF, errorF;
			StringFilter excludeF = this.pExcludeExp;
			if (excludeF != null)
				excludeF.StatusJurnalMethod = status_jurnal;
			errorF = this.pErrorExp;
			if (errorF != null)
				errorF.StatusJurnalMethod = status_jurnal;
			warningF = this.pWarningExp;
			if (warningF != null)
				warningF.StatusJurnalMethod = status_jurnal;
			infoF = this.pInformationExp;
			if (infoF != null)
				infoF.StatusJurnalMethod = status_jurnal;
		}

		[XmlElement()]
		public StringFilter ExcludeExp
		{
			get
			{
				return this.pExcludeExp;
			}

			set
			{
				// Replacing a filter does not change its level; the new filter keeps its own
				// MsgType.
				if (this.pExcludeExp != value)
				{
					this.pExcludeExp = value;
				}
			}
		}

		[XmlElement()]
		public StringFilter ErrorExp
		{
			get
			{
				return this.pErrorExp;
			}

			set
			{
				if (this.pErrorExp != value)
				{
					this.pErrorExp = value;
				}
			}
		}

		[XmlElement()]
		public StringFilter WarningExp
		{
			get
			{
				return this.pWarningExp;
			}

			set
			{
				if (this.pWarningExp != value)
				{
					this.pWarningExp = value;
				}

			}

		}

		[XmlElement()]
		public StringFilter InformationExp
		{
			get
			{
				return this.pInformationExp;
			}

			set
			{
				if (this.pInformationExp != value)
				{
					this.pInformationExp = value;
				}
			}
		}

		[XmlAttribute()]
		public Boolean GettingError
		{
			get
			{
				return this.pGettingError;
			}

			set
			{
				this.pGettingError = value;
			}
		}

		[XmlAttribute()]
		public Boolean GettingWarning
		{
			get
			{
				return this.pGettingWarning;
			}

			set
			{
				this.pGettingWarning = value;
			}
		}

		[XmlAttribute()]
		public Boolean GettingInformation
		{
			get
			{
				return this.pGettingInformation;
			}

			set
			{
				this.pGettingInformation = value;
			}
		}

		[XmlElement()]
		public Boolean IsFilterByMachineName
		{
			get
			{
				return this.pIsFilterByMachineName;
			}

			set
			{
				if (this.pIsFilterByMachineName != value)
				{
					this.pIsFilterByMachineName = value;
				}
			}
		}

		[XmlElement()]
		public List<String> FilterByMachineNames
		{
			get
			{
				return this.pFilterByMachineNames;
			}

			set
			{
				if (this.pFilterByMachineNames != value)
				{
					this.pFilterByMachineNames = value;
				}
			}
		}

		[XmlElement()]
		public Boolean IsFilterBySourceNames
		{
			get
			{
				return this.pIsFilterBySourceNames;
			}

			set
			{
				if (this.pIsFilterBySourceNames != value)
				{
					this.pIsFilterBySourceNames = value;
				}
			}
		}

		[XmlElement()]
		public List<String> FilterBySourceNames
		{
			get
			{
				return this.pFilterBySourceNames;
			}

			set
			{
				if (this.pFilterBySourceNames != value)
				{
					this.pFilterBySourceNames = value;
				}
			}
		}

		[XmlIgnore()]
		public Boolean IsEmpty
		{
			get
			{
				// True only when all four filters are null; filters with merely empty expressions
				// do not count as empty. Result cannot be used on such a group, since its first
				// check reads the filters' expressions.
				return (this.pExcludeExp == null && this.pErrorExp == null && this.pWarningExp == null && this.pInformationExp == null);
			}
		}

	}
}
