/*
 * Keeps a static list of entity instances; each registration appends, and duplicates are kept.
 */
using System.Collections.Generic;

namespace PCLMath
{
	public static class EntityTypeContainer
	{
		public static void RegisterEntityType(PEntity type)
		{
			EntityTypeList.Add(type);
		}

		private static List<PEntity> EntityTypeList = new List<PEntity>();
	}
}
