/*
 * Declares Play Games callback types: a delegate that encrypts or decrypts buffers, an invitation
 * handler, and a listener for saved-state loads, conflicts and saves.
 */
using System.Security.Cryptography;

namespace GooglePlayGames.BasicApi
{
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);

    public delegate void InvitationReceivedDelegate(Multiplayer.Invitation invitation,
                                                    bool shouldAutoAccept);

    public interface OnStateLoadedListener
    {
        void OnStateLoaded(bool success, int slot, byte[] data);

        /// <summary>
        /// Returns the data to keep when the local and server copies of a slot differ.
        /// </summary>
        byte[] OnStateConflict(int slot, byte[] localData, byte[] serverData);

        void OnStateSaved(bool success, int slot);
    }
}
