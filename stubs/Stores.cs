// Stands in for the billing service (namespace Stores), written for this project from how its
// scripts call it. The store answers unpaid. Only tests may set Pays, to make it take payment.
using System;
using System.Collections.Generic;

namespace Stores
{
	public static class Store
	{
		// Only tests may set this: whether the store takes payment for a product id.
		public static Func<string, bool> Pays = id => false;

		static readonly List<string> owned = new List<string>();

		public static void Buy(string productId, Action<bool> done)
		{
			bool paid = Pays(productId);
			if (paid && !owned.Contains(productId)) owned.Add(productId);
			done(paid);
		}

		// Answers the products paid for here that the store still counts as paid.
		public static void Restore(Action<string[]> done)
		{
			done(owned.FindAll(id => Pays(id)).ToArray());
		}
	}
}
