/*
 * Names the kinds of angular quantity an Angle can be built as.
 */
namespace EQMODTools.Astro
{
	#region RepresentationAngle
	/// <summary>
	/// Représentation angulaire
	/// </summary>
	public enum UniteAngulaire 
	{
		Declinaison,
		AscensionDroite,
		Longitude,
		Latitude
		
	}
	
	#endregion
	
	

}
