// Stand-in for the image engine's licence calls. It always refuses: there is no licence server
// here, and no setting, key, date or environment variable changes the answers.
namespace pelvavio.Interface
{
	public static class EngineStatic
	{
		/// <summary>3: the trial has expired.</summary>
		public static void getProductStatus(ref int state)
		{
			state = 3;
		}

		/// <summary>No registration: empty key, name and company, no days left.</summary>
		public static void getRegistrationInfos(ref string key, ref string name, ref string company, ref int daysLeft)
		{
			key = "";
			name = "";
			company = "";
			daysLeft = 0;
		}
	}

	public partial class Engine
	{
		/// <summary>State 2: the trial has expired.</summary>
		public static void TrialVersion(ref int state, ref int code)
		{
			state = 2;
			code = 0;
		}

		/// <summary>State 2: the key is refused.</summary>
		public static void FirstRegistration(string key, string name, string company, ref int state, ref int msg)
		{
			state = 2;
			msg = 0;
		}

		/// <summary>State 2: the older version's key is refused.</summary>
		public static void OldVersionKeyRegistration(string oldKey, string key, string name, string company, ref int state, ref int msg)
		{
			state = 2;
			msg = 0;
		}

		/// <summary>State 1: activation fails.</summary>
		public static void KeyActivation(string key, ref int state, ref int msg, ref string activatedKey)
		{
			state = 1;
			msg = 0;
			activatedKey = key;
		}
	}
}
