/*
 * Holds one workflow step participant definition and turns it into persisted data, a validity
 * check, script expression text or display text. Write and Read carry every field through a single
 * Package segment in a fixed order. IsValid, GenExpress and DisplayString each switch on the
 * participant type and hand off to a family-specific validator or builder: direct leader,
 * department leader, specified user, or Custom. The first integer parameter is read through
 * LeaderType, SponsorType or SpecifiedType, depending on that family. Display text is built from
 * static format strings that are loaded from UI resources on first use.
 */
using System ;

namespace BPM
{
	/// <summary>
	/// _Participant internal class
	/// </summary>
	/// <remarks>
	/// This class defines basic functional of BPM._Participant class
	/// which represents the step participant definition in BPM Design
	/// </remarks>
	public class _Participant : BPMObject
	{
		// participant type
		protected ParticipantType	_participantType;

		// participant definition parameter
		protected string	_param1 ;
		/// <summary>
		/// The string parameters take their meaning from the participant type. In the direct-leader
		/// and department-leader families, SParam4 is the step or account the lookup starts from,
		/// and SParam5 feeds GetParentOU. SParam1 and SParam2 carry the leader, role, OU or table
		/// arguments. For Custom, _param1 is the display text.
		/// </summary>
		protected string	_param2 ;
		protected string	_param3 ;
		protected string	_param4 ;
		protected string	_param5 ;
		
		// condition participant definition parameter
		protected int _lparam1;
		/// <summary>
		/// _lparam1 holds whichever sub-type enum fits _participantType, because LeaderType,
		/// SponsorType and SpecifiedType all cast this one field.
		/// </summary>
		protected int _lparam2;
		protected int _lparam3;

		//是否排除参与者
		protected	bool	_exclude = false;

		// participant definition express
		protected	CodeBlock	_express;

		/// <summary>
		/// Starts true while _exclude starts false. Both flags round-trip through Write and Read
		/// directly after _param3.
		/// </summary>
		protected bool _include = true;

		#region Write method

			/// <summary>
			/// Write _Participant object to the Package
			/// </summary>
			/// <param name="pkg">pkg</param>
			public override void Write(Package pkg)
			{
				// The write order is: type, _param1 to _param3, _include, _exclude, the code
				// block, the three integers, then _param4 and _param5. Read consumes the values in
				// exactly this order. A field added in one method but not at the same position in
				// the other shifts every later value into the wrong field.
				pkg.BeginSegment();

				// participant type
				pkg.WriteIEnum(_participantType);

				// participant definition parameter
				pkg.Write(_param1);
				pkg.Write(_param2);
				pkg.Write(_param3);
				
				// The flags sit between _param3 and the code block rather than beside the other
				// parameters, and Read mirrors this position.
				pkg.Write(_include);
				
				pkg.Write(_exclude);
				
				// participant definition express
				pkg.Write(_express);

				//condition participant definition parameter
				pkg.Write(_lparam1);
				// _lparam1 carries the leader, sponsor or specified sub-type, so it must survive
				// the round trip for validation and text building to pick the same branch.
				pkg.Write(_lparam2);
				pkg.Write(_lparam3);

				//indirect parameter
				pkg.Write(_param4);

				//indirect parameter
				pkg.Write(_param5);

				// Closes the segment opened by BeginSegment, so Read can fetch all these values as
				// one unit through ReadSegment.
				pkg.EndSegment();
			}

			/// <summary>
			/// Read _Participant object from the Package
			/// </summary>
			/// <param name="pkg">pkg</param>
			public override void Read(Package pkg)
			{
				// The whole record is read from this one segment through ref arguments, in the
				// same order Write produced it.
				Segment seg = pkg.ReadSegment();

				// participant type
				seg.Read(ref _participantType);

				// participant definition parameter
				seg.Read(ref _param1);
				seg.Read(ref _param2);
				seg.Read(ref _param3);

				// Must follow _param3 and precede _exclude, matching the position Write gives the
				// flags.
				seg.Read(ref _include);
			
				seg.Read(ref _exclude);
						
				// participant definition express
				seg.Read(ref _express);

				//condition participant definition parameter
				seg.Read(ref _lparam1);
				seg.Read(ref _lparam2);
				seg.Read(ref _lparam3);

				//indirect parameter
				seg.Read(ref _param4);

				//indirect parameter
				seg.Read(ref _param5);
			}

		#endregion

		#region Custom display text

			/// <summary>
			/// These formats are shared by all instances and stay null until CheckAndLoadFmtString
			/// runs. The builders fill them with string.Format: FmtCommonStepRecipient and
			/// FmtCommonUser take one argument, and FmtCommonFilterDept takes the subject text plus
			/// SParam5.
			/// </summary>
			protected static string FmtCommonInitiator;
			protected static string FmtCommonStepRecipient;
			protected static string FmtCommonUser;
			protected static string FmtCommonFilterDept;

			/// <summary>
			/// Formats for the leader half of a direct-leader phrase. SupervisorByLevel receives
			/// SParam1 unformatted, while Leader and Role receive it through GetExpressFormat with
			/// false.
			/// </summary>
			protected static string FmtDirectLeaderSupervisor;
			protected static string FmtDirectLeaderSupervisorByLevel;
			protected static string FmtDirectLeaderLeader;
			protected static string FmtDirectLeaderRole;

			/// <summary>
			/// Formats for the sponsor half of a department-leader phrase. DeptLeader and DeptRole
			/// take SParam1 and SParam2, DeptAllMember, Leader and Role take SParam1 only, and
			/// AllMember is used as is.
			/// </summary>
			protected static string FmtSponsorDeptLeader;
			protected static string FmtSponsorDeptRole;
			protected static string FmtSponsorDeptAllMember;
			protected static string FmtSponsorLeader;
			protected static string FmtSponsorRole;
			protected static string FmtSponsorAllMember;

			/// <summary>
			/// One format per ParticipantSpecifiedType case, taking one or two arguments as
			/// SpecifiedDspString supplies them.
			/// </summary>
			protected static string FmtSpecifiedInitiator;
			protected static string FmtSpecifiedStepRecipient;
			protected static string FmtSpecifiedLeader;
			protected static string FmtSpecifiedRole;
			protected static string FmtSpecifiedMember;
			protected static string FmtSpecifiedUser;
			protected static string FmtSpecifiedMembersInRepeatTable;
			protected static string FmtSpecifiedUsersInRepeatTable;
			protected static string FmtSpecifiedOUNameAndLeaderTitle;
			protected static string FmtSpecifiedOUNameAndRoleName;
			protected static string FmtSpecifiedOUNameAllMember;
			protected static string FmtSpecifiedOULevelAndLeaderTitle;
			protected static string FmtSpecifiedOULevelAndRoleName;
			protected static string FmtSpecifiedOULevelAllMember;
			protected static string FmtSpecifiedLeaderTitle;
			protected static string FmtSpecifiedRoleName;
			protected static string FmtSpecifiedAllDeptLeaderTitle;
			protected static string FmtSpecifiedAllDeptRoleName;
			protected static string FmtSpecifiedAllDeptMember;
			protected static string FmtSpecifiedAllCompanyMember;

			/// <summary>
			/// FmtUserType1 joins the subject phrase with a direct-leader phrase. FmtUserType2
			/// joins the department-filtered subject phrase with a sponsor phrase.
			/// </summary>
			protected static string FmtUserType1;
			protected static string FmtUserType2;

			/// <summary>
			/// Only FmtCommonInitiator is tested. The whole set is therefore loaded on the first
			/// call and loaded again on any later call that still finds that one field null.
			/// </summary>
			private static void CheckAndLoadFmtString()
			{
				if( FmtCommonInitiator == null )
				{
					// Each lookup uses the member name prefixed with "Participant." as its
					// resource key.
					BPM.Resources.UIStrings strings = new BPM.Resources.UIStrings();

					FmtCommonInitiator			= strings["Participant.FmtCommonInitiator"];
					FmtCommonStepRecipient		= strings["Participant.FmtCommonStepRecipient"];
					FmtCommonUser				= strings["Participant.FmtCommonUser"];
					FmtCommonFilterDept			= strings["Participant.FmtCommonFilterDept"];

					FmtDirectLeaderSupervisor			= strings["Participant.FmtDirectLeaderSupervisor"];
					FmtDirectLeaderSupervisorByLevel	= strings["Participant.FmtDirectLeaderSupervisorByLevel"];
					FmtDirectLeaderLeader				= strings["Participant.FmtDirectLeaderLeader"];
					FmtDirectLeaderRole					= strings["Participant.FmtDirectLeaderRole"];

					FmtSponsorDeptLeader		= strings["Participant.FmtSponsorDeptLeader"];
					FmtSponsorDeptRole			= strings["Participant.FmtSponsorDeptRole"];
					FmtSponsorDeptAllMember		= strings["Participant.FmtSponsorDeptAllMember"];
					FmtSponsorLeader			= strings["Participant.FmtSponsorLeader"];
					FmtSponsorRole				= strings["Participant.FmtSponsorRole"];
					FmtSponsorAllMember			= strings["Participant.FmtSponsorAllMember"];

					FmtSpecifiedInitiator					= strings["Participant.FmtSpecifiedInitiator"];
					FmtSpecifiedStepRecipient				= strings["Participant.FmtSpecifiedStepRecipient"];
					FmtSpecifiedLeader						= strings["Participant.FmtSpecifiedLeader"];
					FmtSpecifiedRole						= strings["Participant.FmtSpecifiedRole"];
					FmtSpecifiedMember						= strings["Participant.FmtSpecifiedMember"];
					FmtSpecifiedUser						= strings["Participant.FmtSpecifiedUser"];
					FmtSpecifiedMembersInRepeatTable		= strings["Participant.FmtSpecifiedMembersInRepeatTable"];
					FmtSpecifiedUsersInRepeatTable			= strings["Participant.FmtSpecifiedUsersInRepeatTable"];
					FmtSpecifiedOUNameAndLeaderTitle		= strings["Participant.FmtSpecifiedOUNameAndLeaderTitle"];
					FmtSpecifiedOUNameAndRoleName			= strings["Participant.FmtSpecifiedOUNameAndRoleName"];
					FmtSpecifiedOUNameAllMember				= strings["Participant.FmtSpecifiedOUNameAllMember"];
					FmtSpecifiedOULevelAndLeaderTitle		= strings["Participant.FmtSpecifiedOULevelAndLeaderTitle"];
					FmtSpecifiedOULevelAndRoleName			= strings["Participant.FmtSpecifiedOULevelAndRoleName"];
					FmtSpecifiedOULevelAllMember			= strings["Participant.FmtSpecifiedOULevelAllMember"];
					FmtSpecifiedLeaderTitle					= strings["Participant.FmtSpecifiedLeaderTitle"];
					FmtSpecifiedRoleName					= strings["Participant.FmtSpecifiedRoleName"];
					FmtSpecifiedAllDeptLeaderTitle			= strings["Participant.FmtSpecifiedAllDeptLeaderTitle"];
					FmtSpecifiedAllDeptRoleName				= strings["Participant.FmtSpecifiedAllDeptRoleName"];
					FmtSpecifiedAllDeptMember				= strings["Participant.FmtSpecifiedAllDeptMember"];
					FmtSpecifiedAllCompanyMember			= strings["Participant.FmtSpecifiedAllCompanyMember"];

					FmtUserType1		= strings["Participant.FmtUserType1"];
					FmtUserType2		= strings["Participant.FmtUserType2"];
				}
			}

			/// <summary>
			/// The check runs in two stages. First, the participant type decides whether the
			/// subject is usable: the initiator always is, while the step-recipient and user forms
			/// need SParam4 of kind String or Variable. Second, LeaderType decides what SParam1
			/// must be. For example, StepRecipientDirectLeader with SParam4 a Variable and
			/// LeaderType Role with SParam1 a String yields true.
			/// </summary>
			private bool IsDirectLeaderParamsValid
			{
				get
				{
					bool result = false;

					switch(_participantType)
					{
						case ParticipantType.InitiatorDirectLeader:
							result = true;
							break;

						case ParticipantType.StepRecipientDirectLeader:
							
							//continue to validate param4
							if( CommonFunc.GetVarTypeExt(SParam4) == VariableType.String 
								|| CommonFunc.GetVarTypeExt(SParam4) == VariableType.Variable )
							{
								result = true;
							}

							break;

						case ParticipantType.UserDirectLeader:

							//continue to validate param4
							if( CommonFunc.GetVarTypeExt(SParam4) == VariableType.String 
								|| CommonFunc.GetVarTypeExt(SParam4) == VariableType.Variable )
							{
								result = true;
							}

							break;
					}

					// Returns early so the leader check is skipped when the subject already
					// failed. Resetting result to false makes the second switch decide on its own,
					// so a LeaderType outside the four cases gives false.
					if( result == false )
						return false;

					result = false;

					VariableType kind;

					switch(LeaderType)
					{
						case ParticipantLeaderType.Supervisor:
							result = true;
							break;

						case ParticipantLeaderType.SupervisorByLevel:

							// SupervisorByLevel classifies SParam1 with GetVarType rather than
							// GetVarTypeExt and accepts Number or Variable, which matches the
							// level being placed unquoted into GetSupervisors.
							kind = CommonFunc.GetVarType(SParam1);
							if( kind == VariableType.Number || kind == VariableType.Variable )
							{
								result = true;
							}

							break;

						case ParticipantLeaderType.Leader:

							//continue to validate param1
							kind = CommonFunc.GetVarTypeExt(SParam1);
							if( kind == VariableType.Number || kind == VariableType.String
								|| kind == VariableType.Variable )
							{
								result = true;
							}

							break;

						case ParticipantLeaderType.Role:

							//continue to validate param1
							kind = CommonFunc.GetVarTypeExt(SParam1);
							if( kind == VariableType.String
								|| kind == VariableType.Variable )
							{
								result = true;
							}

							break;
					}
				
					return result;
				}
			}

			/// <summary>
			/// Builds the script in two parts: a subject expression chosen by participant type,
			/// then a member access chosen by LeaderType. For example, InitiatorDirectLeader with
			/// Supervisor gives "Initiator.Supervisors". UserDirectLeader with Leader gives
			/// "Member.FromAccount(a).GetLeaders(b)", where a and b are GetExpressFormat(..., true)
			/// of SParam4 and SParam1.
			/// </summary>
			private string DirectLeaderExpress
			{
				get
				{
					string s = string.Empty;

					switch( _participantType )
					{
						case ParticipantType.InitiatorDirectLeader:
							s = "Initiator";
							break;

						case ParticipantType.StepRecipientDirectLeader:
							s = string.Format("CurStep.GetPrevStep({0}).Owner"
								, CommonFunc.GetExpressFormat(SParam4, true)); 
							break;

						case ParticipantType.UserDirectLeader:
							s = string.Format("Member.FromAccount({0})"
								, CommonFunc.GetExpressFormat(SParam4, true)); 
							break;
					}
				
					// If the participant type matched none of the three cases, s is still empty
					// and the result begins with the dot of the leader suffix. For
					// SupervisorByLevel with SParam1 "2", the suffix is ".GetSupervisors(2)", with
					// the parameter inserted unformatted.
					switch( LeaderType )
					{
						case ParticipantLeaderType.Supervisor:
							s += ".Supervisors"; 
							break;

						case ParticipantLeaderType.SupervisorByLevel:
							s += string.Format(".GetSupervisors({0})", SParam1);
							break;

						case ParticipantLeaderType.Leader:
							s += string.Format(".GetLeaders({0})", CommonFunc.GetExpressFormat(SParam1, true)); 
							break;

						case ParticipantLeaderType.Role:
							s += string.Format(".GetSuperRoles({0}).AllMembers", 
								CommonFunc.GetExpressFormat(SParam1, true)); 
							break;
					}

					return s;
				}
			}

			/// <summary>
			/// Mirrors DirectLeaderExpress but uses resource formats and GetExpressFormat with
			/// false. It relies on CheckAndLoadFmtString having run, which DisplayString ensures.
			/// With unloaded formats, string.Format receives a null format and throws
			/// ArgumentNullException.
			/// </summary>
			private string DirectLeaderDspString
			{
				get
				{
					string s = string.Empty;

					switch( _participantType )
					{
						case ParticipantType.InitiatorDirectLeader:
							s = FmtCommonInitiator;
							break;

						case ParticipantType.StepRecipientDirectLeader:
							s = string.Format(FmtCommonStepRecipient,
								CommonFunc.GetExpressFormat(SParam4, false)); 
							break;

						case ParticipantType.UserDirectLeader:
							s = string.Format(FmtCommonUser, 
								CommonFunc.GetExpressFormat(SParam4, false)); 
							break;
					}
				
					// FmtUserType1 gets the subject phrase as its first argument and the leader
					// phrase as its second. A LeaderType outside these cases leaves the subject
					// phrase alone.
					switch( LeaderType )
					{
						case ParticipantLeaderType.Supervisor:
							s = string.Format(FmtUserType1, s, FmtDirectLeaderSupervisor); 
							break;

						case ParticipantLeaderType.SupervisorByLevel:
							s = string.Format(FmtUserType1, s, 
								string.Format(FmtDirectLeaderSupervisorByLevel, SParam1));

							break;

						case ParticipantLeaderType.Leader:
							s = string.Format(FmtUserType1, s, 
								string.Format(FmtDirectLeaderLeader,
								CommonFunc.GetExpressFormat(SParam1, false))); 
							break;

						case ParticipantLeaderType.Role:
							s = string.Format(FmtUserType1, s, 
								string.Format(FmtDirectLeaderRole,
								CommonFunc.GetExpressFormat(SParam1, false))); 
							break;
					}

					return s;
				}
			}

			/// <summary>
			/// The check runs in three stages. The subject must be usable: the initiator always is,
			/// and other forms need SParam4 of kind String or Variable. SParam5 must be String or
			/// Variable. Finally, SponsorType sets the rule for SParam1 and SParam2. For example,
			/// UserDeptLeader with valid SParam4 and SParam5, DeptLeader, SParam1 a String and
			/// SParam2 a Number yields false.
			/// </summary>
			private bool IsSponsorParamsValid
			{
				get
				{
					bool result = false;

					VariableType kind;

					switch(_participantType)
					{
						case ParticipantType.InitiatorDeptLeader:
							result = true;
							break;

						case ParticipantType.StepRecipientDeptLeader:
							//continue to validate param4
							kind = CommonFunc.GetVarTypeExt(SParam4);
							if( kind == VariableType.String
								|| kind == VariableType.Variable )
							{
								result = true;
							}

							break;

						case ParticipantType.UserDeptLeader:

							//continue to validate param4
							kind = CommonFunc.GetVarTypeExt(SParam4);
							if( kind == VariableType.String
								|| kind == VariableType.Variable )
							{
								result = true;
							}

							break;
					}

					if( result == false )
						return false;

					result = false;

					//validate param5
					switch(CommonFunc.GetVarTypeExt(SParam5))
					{
						case VariableType.String:
						case VariableType.Variable:

							switch(SponsorType)
							{
								case ParticipantSponsorType.DeptLeader:

									//continue to validate param1~2
									kind = CommonFunc.GetVarTypeExt(SParam1);
									// kind2 is declared in this switch section but is in scope in
									// the other sections of the same switch, which is why DeptRole
									// can assign it without declaring it again.
									VariableType kind2 = CommonFunc.GetVarTypeExt(SParam2);

									if( ( kind == VariableType.String
										|| kind == VariableType.Variable ) && ( kind2 == VariableType.String
										|| kind2 == VariableType.Variable) )
									{
										result = true;
									}

									break;

								case ParticipantSponsorType.DeptRole:

									//continue to validate param1~2
									kind = CommonFunc.GetVarTypeExt(SParam1);
									kind2 = CommonFunc.GetVarTypeExt(SParam2);

									if( ( kind == VariableType.String
										|| kind == VariableType.Variable ) && ( kind2 == VariableType.String
										|| kind2 == VariableType.Variable) )
									{
										result = true;
									}

									break;

								case ParticipantSponsorType.DeptAllMember:
									//continue to validate param1
									kind = CommonFunc.GetVarTypeExt(SParam1);
									if( kind == VariableType.String
										|| kind == VariableType.Variable )
									{
										result = true;
									}
									break;

								case ParticipantSponsorType.Leader:
									//continue to validate param1
									kind = CommonFunc.GetVarTypeExt(SParam1);
									if( kind == VariableType.String
										|| kind == VariableType.Variable )
									{
										result = true;
									}
									break;

								case ParticipantSponsorType.Role:
									//continue to validate param1
									kind = CommonFunc.GetVarTypeExt(SParam1);
									if( kind == VariableType.String
										|| kind == VariableType.Variable )
									{
										result = true;
									}
									break;

								// AllMember needs nothing beyond the subject and SParam5 checks
								// above.
								case ParticipantSponsorType.AllMember:
									result = true;
									break;
							}

							break;
					}

					return result;
				}
			}

			/// <summary>
			/// Produces a three-part chain: the subject, then .GetParentOU with SParam5, then a
			/// suffix chosen by SponsorType. For example, InitiatorDeptLeader with Role gives
			/// "Initiator.GetParentOU(p).GetAllRoles(r).AllMembers", where p and r are
			/// GetExpressFormat(..., true) of SParam5 and SParam1.
			/// </summary>
			private string SponsorExpress
			{
				get
				{
					string s = string.Empty;

					switch( _participantType )
					{
						case ParticipantType.InitiatorDeptLeader:
							s = "Initiator";
							break;

						case ParticipantType.StepRecipientDeptLeader:
							s = string.Format("CurStep.GetPrevStep({0}).Owner"
								, CommonFunc.GetExpressFormat(SParam4, true)); 
							break;

						case ParticipantType.UserDeptLeader:
							s = string.Format("Member.FromAccount({0})"
								, CommonFunc.GetExpressFormat(SParam4, true)); 
							break;
					}
				
					// The GetParentOU step is appended for every sponsor type, so all sponsor
					// suffixes operate on the OU found from SParam5.
					s += string.Format(".GetParentOU({0})", CommonFunc.GetExpressFormat(SParam5, true));

					switch( SponsorType )
					{
						case ParticipantSponsorType.DeptLeader:
							s += string.Format(".GetAllChildOUsByName({0}).GetAllLeaders({1})"
								, CommonFunc.GetExpressFormat(SParam1, true)
								, CommonFunc.GetExpressFormat(SParam2, true)); 
							break;

						case ParticipantSponsorType.DeptRole:
							s += string.Format(".GetAllChildOUsByName({0}).GetAllRoles({1}).AllMembers"
								, CommonFunc.GetExpressFormat(SParam1, true)
								, CommonFunc.GetExpressFormat(SParam2, true)); 
							break;

						case ParticipantSponsorType.DeptAllMember:
							s += string.Format(".GetAllChildOUsByName({0}).AllMembers"
								, CommonFunc.GetExpressFormat(SParam1, true)); 
							break;

						case ParticipantSponsorType.Leader:
							s += string.Format(".GetAllLeaders({0})"
								, CommonFunc.GetExpressFormat(SParam1, true)); 
							break;

						case ParticipantSponsorType.Role:
							s += string.Format(".GetAllRoles({0}).AllMembers"
								, CommonFunc.GetExpressFormat(SParam1, true)); 
							break;

						case ParticipantSponsorType.AllMember:
							s += ".AllMembers";
							break;
					}

					return s;
				}
			}

			/// <summary>
			/// Builds display text in the same three steps as SponsorExpress. The subject phrase is
			/// wrapped by FmtCommonFilterDept with SParam5, the sponsor phrase goes into s2, and
			/// FmtUserType2 joins the two.
			/// </summary>
			private string SponsorDspString
			{
				get
				{
					string s = string.Empty;

					switch( _participantType )
					{
						case ParticipantType.InitiatorDeptLeader:
							s = FmtCommonInitiator;
							break;

						case ParticipantType.StepRecipientDeptLeader:
							s = string.Format(FmtCommonStepRecipient
								, CommonFunc.GetExpressFormat(SParam4, false)); 
							break;

						case ParticipantType.UserDeptLeader:
							s = string.Format(FmtCommonUser
								, CommonFunc.GetExpressFormat(SParam4, false)); 
							break;
					}
				
					s = string.Format(FmtCommonFilterDept, s,
						CommonFunc.GetExpressFormat(SParam5, false));

					// s2 starts empty, so an unmatched SponsorType passes an empty second argument
					// to FmtUserType2 rather than null.
					string s2 = string.Empty;

					switch( SponsorType )
					{
						case ParticipantSponsorType.DeptLeader:
							s2 = string.Format(FmtSponsorDeptLeader, 
								CommonFunc.GetExpressFormat(SParam1, false), 
								CommonFunc.GetExpressFormat(SParam2, false));
							break;

						case ParticipantSponsorType.DeptRole:
							s2 = string.Format(FmtSponsorDeptRole, 
								CommonFunc.GetExpressFormat(SParam1, false), 
								CommonFunc.GetExpressFormat(SParam2, false));
							break;

						case ParticipantSponsorType.DeptAllMember:
							s2 = string.Format(FmtSponsorDeptAllMember, 
								CommonFunc.GetExpressFormat(SParam1, false));
							break;

						case ParticipantSponsorType.Leader:
							s2 = string.Format(FmtSponsorLeader, 
								CommonFunc.GetExpressFormat(SParam1, false));
							break;

						case ParticipantSponsorType.Role:
							s2 = string.Format(FmtSponsorRole, 
								CommonFunc.GetExpressFormat(SParam1, false));
							break;

						case ParticipantSponsorType.AllMember:
							s2 = FmtSponsorAllMember;
							break;
					}

					s = string.Format(FmtUserType2, s, s2);

					return s;
				}
			}

			/// <summary>
			/// A single switch on SpecifiedType. Initiator and AllCompanyMember need no parameters,
			/// the two repeat-table cases need String kinds only, and every other case accepts
			/// String or Variable for each parameter it uses. An unlisted value gives false.
			/// </summary>
			private bool IsSpecifiedParamsValid
			{
				get
				{
					bool result = false;

					switch(SpecifiedType)
					{
						case ParticipantSpecifiedType.Initiator:
							result = true;
							break;

						case ParticipantSpecifiedType.StepRecipient:

							//continue to validate param1
							VariableType kind = CommonFunc.GetVarTypeExt(SParam1);

							if( kind == VariableType.String
								|| kind == VariableType.Variable )
							{
								result = true;
							}

							break;

						case ParticipantSpecifiedType.Leader:

							//continue to validate param1~2
							kind = CommonFunc.GetVarTypeExt(SParam1);
							VariableType kind2 = CommonFunc.GetVarTypeExt(SParam2);

							if( ( kind == VariableType.String
								|| kind == VariableType.Variable ) && ( kind2 == VariableType.String
								|| kind2 == VariableType.Variable) )
							{
								result = true;
							}

							break;

						case ParticipantSpecifiedType.Role:

							//continue to validate param1
							kind = CommonFunc.GetVarTypeExt(SParam1);

							if( kind == VariableType.String
								|| kind == VariableType.Variable )
							{
								result = true;
							}

							break;

						case ParticipantSpecifiedType.Member:

							//continue to validate param1
							kind = CommonFunc.GetVarTypeExt(SParam1);

							if( kind == VariableType.String
								|| kind == VariableType.Variable )
							{
								result = true;
							}

							break;

						case ParticipantSpecifiedType.User:

							//continue to validate param1
							kind = CommonFunc.GetVarTypeExt(SParam1);

							if( kind == VariableType.String
								|| kind == VariableType.Variable )
							{
								result = true;
							}

							break;

						case ParticipantSpecifiedType.MembersInRepeatTable:

							//continue to validate param1~2
							kind = CommonFunc.GetVarTypeExt(SParam1);
							kind2 = CommonFunc.GetVarTypeExt(SParam2);

							// Only String is accepted here, not Variable, which matches
							// SpecifiedExpress placing SParam1 and SParam2 literally between
							// quotes as a table name and a column name.
							if( kind == VariableType.String && kind2 == VariableType.String )
							{
								result = true;
							}

							break;

						case ParticipantSpecifiedType.UsersInRepeatTable:

							//continue to validate param1~2
							kind = CommonFunc.GetVarTypeExt(SParam1);
							kind2 = CommonFunc.GetVarTypeExt(SParam2);

							if( kind == VariableType.String && kind2 == VariableType.String )
							{
								result = true;
							}

							break;

						case ParticipantSpecifiedType.OUNameAndLeaderTitle:

							//continue to validate param1~2
							kind = CommonFunc.GetVarTypeExt(SParam1);
							kind2 = CommonFunc.GetVarTypeExt(SParam2);

							if( ( kind == VariableType.String
								|| kind == VariableType.Variable ) && ( kind2 == VariableType.String
								|| kind2 == VariableType.Variable) )
							{
								result = true;
							}

							break;

						case ParticipantSpecifiedType.OUNameAndRoleName:

							//continue to validate param1~2
							kind = CommonFunc.GetVarTypeExt(SParam1);
							kind2 = CommonFunc.GetVarTypeExt(SParam2);

							if( ( kind == VariableType.String
								|| kind == VariableType.Variable ) && ( kind2 == VariableType.String
								|| kind2 == VariableType.Variable) )
							{
								result = true;
							}

							break;

						case ParticipantSpecifiedType.OUNameAllMember:

							//continue to validate param1
							kind = CommonFunc.GetVarTypeExt(SParam1);

							if( kind == VariableType.String
								|| kind == VariableType.Variable )
							{
								result = true;
							}

							break;

						case ParticipantSpecifiedType.OULevelAndLeaderTitle:

							//continue to validate param1~2
							kind = CommonFunc.GetVarTypeExt(SParam1);
							kind2 = CommonFunc.GetVarTypeExt(SParam2);

							if( ( kind == VariableType.String
								|| kind == VariableType.Variable ) && ( kind2 == VariableType.String
								|| kind2 == VariableType.Variable) )
							{
								result = true;
							}

							break;

						case ParticipantSpecifiedType.OULevelAndRoleName:

							//continue to validate param1~2
							kind = CommonFunc.GetVarTypeExt(SParam1);
							kind2 = CommonFunc.GetVarTypeExt(SParam2);

							if( ( kind == VariableType.String
								|| kind == VariableType.Variable ) && ( kind2 == VariableType.String
								|| kind2 == VariableType.Variable) )
							{
								result = true;
							}

							break;

						case ParticipantSpecifiedType.OULevelAllMember:

							//continue to validate param1
							kind = CommonFunc.GetVarTypeExt(SParam1);

							if( kind == VariableType.String
								|| kind == VariableType.Variable )
							{
								result = true;
							}

							break;

						case ParticipantSpecifiedType.LeaderTitle:

							//continue to validate param1
							kind = CommonFunc.GetVarTypeExt(SParam1);

							if( kind == VariableType.String
								|| kind == VariableType.Variable )
							{
								result = true;
							}

							break;

						case ParticipantSpecifiedType.RoleName:

							//continue to validate param1
							kind = CommonFunc.GetVarTypeExt(SParam1);

							if( kind == VariableType.String
								|| kind == VariableType.Variable )
							{
								result = true;
							}

							break;

						case ParticipantSpecifiedType.SpecDeptAllLeader:

							//continue to validate param1~2
							kind = CommonFunc.GetVarTypeExt(SParam1);
							kind2 = CommonFunc.GetVarTypeExt(SParam2);

							if( ( kind == VariableType.String
								|| kind == VariableType.Variable ) && ( kind2 == VariableType.String
								|| kind2 == VariableType.Variable) )
							{
								result = true;
							}

							break;

						case ParticipantSpecifiedType.SpecDeptAllRole:

							//continue to validate param1~2
							kind = CommonFunc.GetVarTypeExt(SParam1);
							kind2 = CommonFunc.GetVarTypeExt(SParam2);

							if( ( kind == VariableType.String
								|| kind == VariableType.Variable ) && ( kind2 == VariableType.String
								|| kind2 == VariableType.Variable) )
							{
								result = true;
							}

							break;

						case ParticipantSpecifiedType.SpecDeptAllMember:

							//continue to validate param1
							kind = CommonFunc.GetVarTypeExt(SParam1);

							if( kind == VariableType.String
								|| kind == VariableType.Variable )
							{
								result = true;
							}

							break;

						case ParticipantSpecifiedType.AllCompanyMember:
							result = true;
							break;
					}

					return result;
				}
			}

			/// <summary>
			/// Most cases return one expression built from GetExpressFormat(..., true) of SParam1,
			/// and of SParam2 where needed. The repeat-table cases instead return a four-line
			/// statement block that ends in a return, each line terminated by AppendLine's newline.
			/// For example, Role with SParam1 formatted as r gives "Role.FromFullName(r).Members".
			/// </summary>
			private string SpecifiedExpress
			{
				get
				{
					string s = string.Empty;

					switch( SpecifiedType )
					{
						case ParticipantSpecifiedType.Initiator:
							s = "Initiator";
							break;

						case ParticipantSpecifiedType.StepRecipient:
							s = string.Format("CurStep.GetPrevStep({0}).Owner"
								, CommonFunc.GetExpressFormat(SParam1, true)); 
							break;

						case ParticipantSpecifiedType.Leader:
							s = string.Format("OU.FromFullName({0}).GetAllLeaders({1})"
								, CommonFunc.GetExpressFormat(SParam1, true)
								, CommonFunc.GetExpressFormat(SParam2, true)); 
							break;

						case ParticipantSpecifiedType.Role:
							s = string.Format("Role.FromFullName({0}).Members"
								, CommonFunc.GetExpressFormat(SParam1, true)); 
							break;

						case ParticipantSpecifiedType.Member:
							s = string.Format("Member.FromFullName({0})"
								, CommonFunc.GetExpressFormat(SParam1, true)); 
							break;

						case ParticipantSpecifiedType.User:
							s = string.Format("Member.FromAccount({0})"
								, CommonFunc.GetExpressFormat(SParam1, true)); 
							break;

						// With SParam1 "T" and SParam2 "C", the block loops over
						// FormDataSet.Tables["T"].Rows and adds
						// Member.FromFullName(row["C"].ToString()) to a MemberCollection, which it
						// returns.
						case ParticipantSpecifiedType.MembersInRepeatTable:
							System.Text.StringBuilder membersScript = new System.Text.StringBuilder();

							membersScript.AppendLine("MemberCollection members = new MemberCollection();");
							membersScript.AppendLine("foreach(FlowDataRow row in FormDataSet.Tables[\""+SParam1+"\"].Rows)");
							membersScript.AppendLine("    members.Add(Member.FromFullName(row[\""+SParam2+"\"].ToString()));");
							membersScript.AppendLine("return members;");

							s = membersScript.ToString();
							break;

						// Identical to the members script except that each row value is resolved
						// with Member.FromAccount instead of Member.FromFullName.
						case ParticipantSpecifiedType.UsersInRepeatTable:
							System.Text.StringBuilder usersScript = new System.Text.StringBuilder();

							usersScript.AppendLine("MemberCollection members = new MemberCollection();");
							usersScript.AppendLine("foreach(FlowDataRow row in FormDataSet.Tables[\""+SParam1+"\"].Rows)");
							usersScript.AppendLine("    members.Add(Member.FromAccount(row[\""+SParam2+"\"].ToString()));");
							usersScript.AppendLine("return members;");

							s = usersScript.ToString();
							break;

						case ParticipantSpecifiedType.OUNameAndLeaderTitle:
							s = string.Format("OUCollection.FromName({0}).GetAllLeaders({1})"
								, CommonFunc.GetExpressFormat(SParam1, true)
								, CommonFunc.GetExpressFormat(SParam2, true)); 
							break;

						case ParticipantSpecifiedType.OUNameAndRoleName:
							s = string.Format("OUCollection.FromName({0}).GetAllRoles({1}).AllMembers"
								, CommonFunc.GetExpressFormat(SParam1, true)
								, CommonFunc.GetExpressFormat(SParam2, true)); 
							break;

						case ParticipantSpecifiedType.OUNameAllMember:
							s = string.Format("OUCollection.FromName({0}).AllMembers"
								, CommonFunc.GetExpressFormat(SParam1, true)); 
							break;

						case ParticipantSpecifiedType.OULevelAndLeaderTitle:
							s = string.Format("OUCollection.FromLevel({0}).GetAllLeaders({1})"
								, CommonFunc.GetExpressFormat(SParam1, true)
								, CommonFunc.GetExpressFormat(SParam2, true)); 
							break;

						case ParticipantSpecifiedType.OULevelAndRoleName:
							s = string.Format("OUCollection.FromLevel({0}).GetAllRoles({1}).AllMembers"
								, CommonFunc.GetExpressFormat(SParam1, true)
								, CommonFunc.GetExpressFormat(SParam2, true)); 
							break;

						case ParticipantSpecifiedType.OULevelAllMember:
							s = string.Format("OUCollection.FromLevel({0}).AllMembers"
								, CommonFunc.GetExpressFormat(SParam1, true)); 
							break;

						case ParticipantSpecifiedType.LeaderTitle:
							s = string.Format("MemberCollection.FromTitle({0})"
								, CommonFunc.GetExpressFormat(SParam1, true)); 
							break;

						case ParticipantSpecifiedType.RoleName:
							s = string.Format("RoleCollection.FromName({0}).AllMembers"
								, CommonFunc.GetExpressFormat(SParam1, true)); 
							break;

						case ParticipantSpecifiedType.SpecDeptAllLeader:
							s = string.Format("OU.FromFullName({0}).GetAllLeaders({1})"
								, CommonFunc.GetExpressFormat(SParam1, true)
								, CommonFunc.GetExpressFormat(SParam2, true)); 
							break;

						case ParticipantSpecifiedType.SpecDeptAllRole:
							s = string.Format("OU.FromFullName({0}).GetAllRoles({1}).AllMembers"
								, CommonFunc.GetExpressFormat(SParam1, true)
								, CommonFunc.GetExpressFormat(SParam2, true)); 
							break;

						case ParticipantSpecifiedType.SpecDeptAllMember:
							s = string.Format("OU.FromFullName({0}).AllMembers"
								, CommonFunc.GetExpressFormat(SParam1, true)); 
							break;

						case ParticipantSpecifiedType.AllCompanyMember:
							s = string.Format("OUCollection.RootOUs.AllMembers"
								, CommonFunc.GetExpressFormat(SParam1, true)); 
							break;
					}
				
					return s;
				}
			}

			/// <summary>
			/// Picks one resource format per SpecifiedType. The repeat-table cases pass SParam1 and
			/// SParam2 as they stand, while the others pass GetExpressFormat(..., false). Formats
			/// must already be loaded, which DisplayString does before calling this.
			/// </summary>
			private string SpecifiedDspString
			{
				get
				{
					string s = string.Empty;

					switch( SpecifiedType )
					{
						case ParticipantSpecifiedType.Initiator:
							s = FmtSpecifiedInitiator;
							break;

						case ParticipantSpecifiedType.StepRecipient:
							s = string.Format(FmtSpecifiedStepRecipient
								, CommonFunc.GetExpressFormat(SParam1, false)); 
							break;

						case ParticipantSpecifiedType.Leader:
							s = string.Format(FmtSpecifiedLeader
								, CommonFunc.GetExpressFormat(SParam1, false)
								, CommonFunc.GetExpressFormat(SParam2, false)); 
							break;

						case ParticipantSpecifiedType.Role:
							s = string.Format(FmtSpecifiedRole
								, CommonFunc.GetExpressFormat(SParam1, false)); 
							break;

						case ParticipantSpecifiedType.Member:
							s = string.Format(FmtSpecifiedMember
								, CommonFunc.GetExpressFormat(SParam1, false)); 
							break;

						case ParticipantSpecifiedType.User:
							s = string.Format(FmtSpecifiedUser
								, CommonFunc.GetExpressFormat(SParam1, false)); 
							break;

						case ParticipantSpecifiedType.MembersInRepeatTable:
							s = string.Format(FmtSpecifiedMembersInRepeatTable
								, SParam1, SParam2); 
							break;

						case ParticipantSpecifiedType.UsersInRepeatTable:
							s = string.Format(FmtSpecifiedUsersInRepeatTable
								, SParam1, SParam2); 
							break;

						case ParticipantSpecifiedType.OUNameAndLeaderTitle:
							s = string.Format(FmtSpecifiedOUNameAndLeaderTitle
								,CommonFunc.GetExpressFormat(SParam1, false)
								,CommonFunc.GetExpressFormat(SParam2, false)); 
							break;

						case ParticipantSpecifiedType.OUNameAndRoleName:
							s = string.Format(FmtSpecifiedOUNameAndRoleName
								,CommonFunc.GetExpressFormat(SParam1, false)
								,CommonFunc.GetExpressFormat(SParam2, false)); 
							break;

						case ParticipantSpecifiedType.OUNameAllMember:
							s = string.Format(FmtSpecifiedOUNameAllMember
								,CommonFunc.GetExpressFormat(SParam1, false)); 
							break;

						case ParticipantSpecifiedType.OULevelAndLeaderTitle:
							s = string.Format(FmtSpecifiedOULevelAndLeaderTitle
								,CommonFunc.GetExpressFormat(SParam1, false)
								,CommonFunc.GetExpressFormat(SParam2, false)); 
							break;

						case ParticipantSpecifiedType.OULevelAndRoleName:
							s = string.Format(FmtSpecifiedOULevelAndRoleName
								,CommonFunc.GetExpressFormat(SParam1, false)
								,CommonFunc.GetExpressFormat(SParam2, false)); 
							break;

						case ParticipantSpecifiedType.OULevelAllMember:
							s = string.Format(FmtSpecifiedOULevelAllMember
								,CommonFunc.GetExpressFormat(SParam1, false)); 
							break;

						case ParticipantSpecifiedType.LeaderTitle:
							s = string.Format(FmtSpecifiedLeaderTitle
								,CommonFunc.GetExpressFormat(SParam1, false)); 
							break;

						case ParticipantSpecifiedType.RoleName:
							s = string.Format(FmtSpecifiedRoleName
								,CommonFunc.GetExpressFormat(SParam1, false)); 
							break;

						case ParticipantSpecifiedType.SpecDeptAllLeader:
							s = string.Format(FmtSpecifiedAllDeptLeaderTitle
								,CommonFunc.GetExpressFormat(SParam1, false)
								,CommonFunc.GetExpressFormat(SParam2, false)); 
							break;

						case ParticipantSpecifiedType.SpecDeptAllRole:
							s = string.Format(FmtSpecifiedAllDeptRoleName
								,CommonFunc.GetExpressFormat(SParam1, false)
								,CommonFunc.GetExpressFormat(SParam2, false)); 
							break;

						case ParticipantSpecifiedType.SpecDeptAllMember:
							s = string.Format(FmtSpecifiedAllDeptMember
								,CommonFunc.GetExpressFormat(SParam1, false)); 
							break;

						case ParticipantSpecifiedType.AllCompanyMember:
							s = string.Format(FmtSpecifiedAllCompanyMember
								,CommonFunc.GetExpressFormat(SParam1, false)); 
							break;
					}
				
					return s;
				}
			}

		#endregion

		/// <summary>
		/// Loads the format strings first, because every non-Custom builder formats with them. It
		/// then dispatches by participant family. Custom returns _param1 unchanged, and any type
		/// outside the listed cases yields null.
		/// </summary>
		public virtual string DisplayString
		{
			get
			{
				CheckAndLoadFmtString();

				string s = null;

				switch(_participantType)
				{
					// direct leader of user
					case ParticipantType.InitiatorDirectLeader:
					case ParticipantType.StepRecipientDirectLeader:
					case ParticipantType.UserDirectLeader:
						s = DirectLeaderDspString ;
						break;

					// dept leader of user
					case ParticipantType.InitiatorDeptLeader:
					case ParticipantType.StepRecipientDeptLeader:
					case ParticipantType.UserDeptLeader:
						s = SponsorDspString ;
						break;

					// specified user
					case ParticipantType.SpecifiedUser:
						s = SpecifiedDspString ;
						break;

					// custom user
					case ParticipantType.Custom:
						s = _param1;
						break;

				}

				return s;
			}
		}

		/// <summary>
		/// Uses the same dispatch as DisplayString but needs no resource loading, because
		/// expression text is built from fixed literals. A participant type outside the listed
		/// cases yields null. It builds text without consulting IsValid.
		/// </summary>
		public virtual string GenExpress()
		{
			string s = null;

			switch(_participantType)
			{
				// direct leader of user
				case ParticipantType.InitiatorDirectLeader:
				case ParticipantType.StepRecipientDirectLeader:
				case ParticipantType.UserDirectLeader:
					s = DirectLeaderExpress ;
					break;

				// dept leader of user
				case ParticipantType.InitiatorDeptLeader:
				case ParticipantType.StepRecipientDeptLeader:
				case ParticipantType.UserDeptLeader:
					s = SponsorExpress ;
					break;

				// specified user
				case ParticipantType.SpecifiedUser:
					s = SpecifiedExpress ;
					break;

				// custom user
				case ParticipantType.Custom:
					// A Custom participant with no code block yet produces empty script text
					// rather than failing, as Express gives.
					s = Express ;
					break;
			}

			return s;
		}

		/// <summary>
		/// Routes each family to its validator. Custom instead requires non-empty display text in
		/// _param1 and non-empty code text. For example, Custom with _param1 "X" but an empty code
		/// block is invalid, and any unlisted participant type is invalid.
		/// </summary>
		public bool IsValid
		{
			get
			{
				bool result = false;

				switch(_participantType)
				{
					// direct leader of user
					case ParticipantType.InitiatorDirectLeader:
					case ParticipantType.StepRecipientDirectLeader:
					case ParticipantType.UserDirectLeader:
						if( IsDirectLeaderParamsValid )
							result = true;
						break;

					// dept leader of user
					case ParticipantType.InitiatorDeptLeader:
					case ParticipantType.StepRecipientDeptLeader:
					case ParticipantType.UserDeptLeader:
						if( IsSponsorParamsValid )
							result = true;
						break;

					// specified user
					case ParticipantType.SpecifiedUser:
						if( IsSpecifiedParamsValid )
							result = true;
						break;

					// custom user
					case ParticipantType.Custom:
						// The checks are ordered so that a null _param1, a missing code block or a
						// null CodeText returns false through short-circuiting before Length is
						// read.
						if( _param1 != null && _param1.Length > 0 
							&& _express != null && _express.CodeText != null 
							&& _express.CodeText.Length > 0 )
						{
							result = true;
						}
						break;
				}

				return result;
			}
		}

		#region user definition parameter

			public ParticipantType ParticipantType
			{
				get { return _participantType ; }
				set { _participantType = value ; }
			}

			/// <summary>
			/// For Custom participants, this is the text DisplayString returns and IsValid requires
			/// to be non-empty.
			/// </summary>
			public string SParam1
			{
				get {return _param1 ;}
				set {_param1 = value ;}
			}

			public string SParam2
			{
				get {return _param2 ;}
				set {_param2 = value ;}
			}

			public string SParam3
			{
				get {return _param3 ;}
				set {_param3 = value ;}
			}

			/// <summary>
			/// In the direct-leader and department-leader families, this names the step or account
			/// the search starts from.
			/// </summary>
			public string SParam4
			{
				get {return _param4 ;}
				set {_param4 = value ;}
			}

			/// <summary>
			/// Used only by the department-leader family, as the argument of GetParentOU in both
			/// expression and display text.
			/// </summary>
			public string SParam5
			{
				get {return _param5 ;}
				set {_param5 = value ;}
			}

			/// <summary>
			/// Shares storage with LeaderType, SponsorType and SpecifiedType, so setting any of
			/// them changes this value.
			/// </summary>
			public int LParam1
			{
				get {return _lparam1 ;}
				set {_lparam1 = value ;}
			}

			public int LParam2
			{
				get {return _lparam2 ;}
				set {_lparam2 = value ;}
			}

			public int LParam3
			{
				get {return _lparam3 ;}
				set {_lparam3 = value ;}
			}
			
		#endregion

		#region operator access

			/// <summary>
			/// Casts LParam1 without a range check. An integer that matches no enum case makes the
			/// validators return false and the builders skip their sub-type part. Setting
			/// LeaderType and then reading SponsorType returns the same integer reinterpreted.
			/// </summary>
			public ParticipantLeaderType LeaderType
			{
				get { return (ParticipantLeaderType) LParam1 ; }
				set { LParam1 = (int) value ; }
			}

			public ParticipantSponsorType SponsorType
			{
				get { return (ParticipantSponsorType) LParam1 ; }
				set { LParam1 = (int) value ; }
			}

			public ParticipantSpecifiedType SpecifiedType
			{
				get { return (ParticipantSpecifiedType) LParam1 ; }
				set { LParam1 = (int) value ; }
			}

			/// <summary>
			/// Both flags are persisted through Write and Read. Equals does not compare them, nor
			/// IsValid, GenExpress or DisplayString.
			/// </summary>
			public bool Include
			{
				get { return _include ; }
				set { _include = value ; }
			}
			
			public bool Exclude
			{
				get { return _exclude ; }
				set { _exclude = value ; }
			}

			/// <summary>
			/// The setter always wraps the text in a new CodeBlock, replacing any previous one.
			/// With no code block yet, the getter gives empty text, as a block read back does.
			/// </summary>
			public string Express
			{
				get { return _express == null ? string.Empty : _express.CodeText ; }
				set { _express = new CodeBlock(value, true); }
			}

		#endregion

		/// <summary>
		/// Every instance returns the same value, which keeps the hash consistent with Equals even
		/// though the compared fields can change after an object is stored.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		/// <summary>
		/// Two participants are equal when they have the same participant type and the same Express
		/// text. String parameters, integer parameters and flags are ignored. A missing code block
		/// equals a block with empty text, because Express turns null into empty.
		/// </summary>
		public override bool Equals(object obj)
		{
			if( obj is _Participant )
			{
				// The preceding is check guarantees this conversion does not give null.
				_Participant p = obj as _Participant;

				if( p._participantType == _participantType 
					&& p.Express == Express )
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The null check on left avoids calling Equals on a null reference. Two nulls compare
		/// equal, and null compared with an instance is false.
		/// </summary>
		public static bool operator == (_Participant left, _Participant right)
		{
			if( (object)left == null )
				return object.Equals(left , right);
			else
				return left.Equals(right);
		}

		/// <summary>
		/// Defined as the negation of ==, so it inherits the null handling described there.
		/// </summary>
		public static bool operator !=( _Participant left, _Participant right)
		{
			return ! ( left == right );
		}
	}
}
