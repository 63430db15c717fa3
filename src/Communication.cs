/*
 * Holds one message: the sending player, its text and a type string.
 */
namespace GarroVex {
	public class Communication {
		public Player FromPlayer;
		public string Content;
		public string CommunicationType;
	}
}
