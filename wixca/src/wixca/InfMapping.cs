/*
 * Holds a list of items, each with two optional INF name strings.
 */
using System.Collections.Generic;

namespace wixca
{
	public class InfMapping
	{
		public List<InfMappingItem> Items { get; set; } = new();
	}
	public class InfMappingItem
	{
		public string? originalInf { get; set; }
		public string? publishedInf { get; set; }
	}
}
