// Stands in for the Google Play Games plug-in's multiplayer Invitation (a type only; nothing here
// receives invitations).
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}
}
