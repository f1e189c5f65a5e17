namespace PrivoLix.StyleGuard.Core
{
	/// <summary>
	/// The kind of a style and of its rules. A collection can switch each category off
	/// (StyleCollection.CategoryList).
	/// </summary>
	public enum RuleCategory
	{
		Spelling,
		PossibleMisuse,
		UserDefined
	}
}
