namespace Obsalin
{
	/// <summary>
	/// The names of the site's categories, as the Category box lists them.
	/// </summary>
	public static class MLC
	{
		public const string Computer = "Computer";
		public const string EquipmentTools = "Equipment & Tools";
		public const string Vehicle = "Vehicles";
		public const string Movers = "Movers";
		public const string Others = "Others";
		public const string RealEstate = "Real Estate";
		public const string Services = "Services";
	}
}
