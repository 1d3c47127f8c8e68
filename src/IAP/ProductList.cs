/*
 * A list of store products, as handed to Request's completion callback.
 */
using System.Collections.Generic;

namespace IAP
{
	public class ProductList : List<Product>
	{
	}
}
