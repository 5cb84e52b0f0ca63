/*
 * A store product identified only by its ID string.
 */
using System;

namespace EvrarioObjects
{
	[Serializable]
	public class Product
	{
		public string id;
	}
}
