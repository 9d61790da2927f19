namespace profile.profile
{


	public partial class Pop_Area
	{
	}
}
