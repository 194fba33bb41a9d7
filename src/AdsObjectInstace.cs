using System.Collections;

// Keeps the how-to slides while the app runs, so that the scene shows them again without the server.
public class AdsObjectInstace {
	
	private static AdsObjectInstace mInstance;
	public ArrayList items;
	
	public static AdsObjectInstace getInstance() {
		if (mInstance == null) {
			mInstance = new AdsObjectInstace();
		}
		return mInstance;
	}
	
	public void setItems(ArrayList list) {
		items = list;
	}
}
