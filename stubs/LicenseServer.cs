// Stand-in for the vendor's licence server, which cannot be reached from here: it refuses every key.
namespace Licensing
{
	public static class LicenseServer
	{
		/// <summary>True and the licence type when the server accepts the key; this stand-in never does.</summary>
		public static bool Activate(string key, out string licenseType)
		{
			licenseType = "";
			return false;
		}
	}
}
