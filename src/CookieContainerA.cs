/*
 * A serializable CookieContainer, so AlvafenProtocol can save it with BinaryFormatter.
 */
using System;
using System.Net;

namespace CydeRel
{
	// The Alvafen cookie store.
	[Serializable]
	public class CookieContainerA : CookieContainer
	{
		public void AddCookie(Uri CookieUri, Cookie CookieA)
		{
			this.Add(CookieUri, CookieA);
		}
	}
}
