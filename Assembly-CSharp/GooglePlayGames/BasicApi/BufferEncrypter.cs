/*
 * Declares a callback that takes an encrypt flag and a byte buffer and returns bytes.
 */
namespace GooglePlayGames.BasicApi
{
	public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
