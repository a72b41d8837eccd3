/*
 * One ad of the house-ad schedule: its id (reported when the ad is shown or tapped), the image to
 * show and the link the ad opens.
 */
public class AdInfo {
	public int Id;
	public string ImageURL;
	public string LinkURL;
}
