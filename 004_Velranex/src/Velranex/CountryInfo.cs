namespace Velranex
{
	/// <summary>A country of the statics settings, as the country box lists it.</summary>
	public class CountryInfo
	{
		public CountryInfo(int id, string name)
		{
			ID = id;
			Name = name;
		}

		public int ID { get; }

		public string Name { get; }

		public override string ToString()
		{
			return Name;
		}
	}
}
