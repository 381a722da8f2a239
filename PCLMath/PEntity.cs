/*
 * Models an arithmetic expression over fractions as a tree of entities. Leaves hold a value in
 * Data (a fraction, an operator, or nothing for a vacant slot), while composites hold an ordered
 * child chain whose members point back through a parent link, so ReplaceWith can swap a vacant
 * slot for a filled entity in place. Most composites build a fixed chain of open bracket, left
 * operand, operator, right operand and close bracket in their constructor. GetValue flattens the
 * tree with GetPolynomChain and hands that list to Evaluator, while the ToHTMLString overrides
 * render the same tree as markup, deciding per slot whether brackets are kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Newtonsoft.Json;


namespace PCLMath
{
	/// <summary>
	/// A node counts as a leaf when its chain is null and as a composite otherwise.
	/// </summary>
	public abstract class PEntity
	{
		public List<Fraction> Answers = new List<Fraction>();

		/// <summary>
		/// Set only by AddToChain and ReplaceWith; an entity added through a direct _chain.Add
		/// keeps a null parent, and ReplaceWith on it throws.
		/// </summary>
		private PEntity parent;

		/// <summary>
		/// Valid when Data != null 
		/// </summary>
		public PolynomMember Data = null;
		
		/// <summary>
		/// Valid when Data == null 
		/// </summary>
		protected List<PEntity> _chain = null;

		// Tells whether this entity should be initialized with new data.
		protected bool pendingInitialize;

		/// <summary>
		/// When set on a child, the base ToHTMLString wraps that child's markup in the superscript
		/// tags from Infra.
		/// </summary>
		public bool IsExponent;

		/// <summary>
		/// Each subclass returns a fixed number: -1 for operator and vacant leaves, 0 for fraction
		/// leaves, and from 1 up to 13 for composites.
		/// </summary>
		public abstract int GetWeight();

		public PValue GetValue()
		{
			PValue result = new PValue() { IsCalulated = false, FractionValue = null };

			try
			{
				Evaluator ev = new Evaluator();

				// The flat list includes the bracket operations of every composite, so grouping
				// reaches the evaluator as explicit bracket members.
				result.FractionValue = ev.EvaluateExpression(GetPolynomChain());

				result.IsCalulated = true;
			}
			catch
			{
				// Any exception during evaluation is swallowed; the result then has IsCalulated
				// false and FractionValue still null.
				result.IsCalulated = false;
			}

			return result;
		}

		public System.Type GetEntityType()
		{
			return this.GetType();
		}

		/// <summary>
		/// Returns the live list rather than a copy; callers index into it directly, e.g. slots 1
		/// and 3 for operands.
		/// </summary>
		public List<PEntity> GetChain()
		{
			return _chain;
		}

		/// <summary>
		/// Overwrites the slot without touching parent links; ReplaceWith sets them itself before
		/// calling this.
		/// </summary>
		public void SetChainAt(int index, PEntity what)
		{
			_chain[index] = what;
		}

		/// <summary>
		/// Requires a non-null chain, so only composites call it, in this file from their
		/// constructors.
		/// </summary>
		public void AddToChain(PEntity p)
		{
			_chain.Add(p);
			p.parent = this;
		}

		/// <summary>
		/// Swaps this entity for ent in the parent's chain at the same index and moves the parent
		/// link from this to ent. Throws for the root or a bracket added with _chain.Add.
		/// IsExponent is not carried over to ent.
		/// </summary>
		public void ReplaceWith(PEntity ent)
		{
			PEntity parent = this.parent;

			if (this.parent == null)
			{
				throw new Exception("Cannot be replaced");
			}
			this.parent = null;
			// No entity class here overrides Equals, so IndexOf finds this exact instance.
			int index = parent.GetChain().IndexOf(this);
			ent.parent = parent;
			parent.SetChainAt(index, ent);
		}

		/// <returns>Flattened list of all the entities from the whole tree of expression.</returns>
		public List<PEntity> GetEntityChain()
		{
			List<PEntity> resultList = new List<PEntity>();

			// Iterates _chain directly, so it must be called on a composite; on a leaf the null
			// chain makes the loop throw.
			foreach (PEntity ent in _chain)
			{
				// A child counts as a leaf by its null chain, not by its Data, so vacant slots
				// appear in the result too.
				if (ent._chain == null)
				{
					resultList.Add(ent);
				}
				else
				{

					resultList.AddRange(ent.GetEntityChain());
				}
			}
			return resultList;
		}

		/// <summary>
		/// Gets flat list of the values of each entity in the given chain 
		/// (list is empty for incomplete expression)
		/// </summary>
		public List<PolynomMember> GetPolynomChain()
		{
			List<PolynomMember> result = new List<PolynomMember>();

			if (_chain != null)
			{
				foreach (PEntity ent in _chain)
				{
					// A child with Data contributes it directly and any other child recurses. A
					// vacant child has neither Data nor chain, so it contributes nothing and
					// leaves a gap, e.g. an addition with an empty left slot flattens to "(", "+",
					// 1/2, ")".
					if (ent.Data != null)
					{
						result.Add(ent.Data);
					}
					else
					{
						result.AddRange(ent.GetPolynomChain());
					}
				}
			}

			return result;
		}


		public bool HasPendingInitialize()
		{
			// A leaf answers with its own flag; any other entity recurses into every child.
			return _chain == null ? pendingInitialize : _chain.Where(i => i.HasPendingInitialize()).Count() > 0;
		}

		/// <summary>
		/// Displayed version (represents vacant fields with place holders)
		/// </summary>
		public virtual string ToHTMLString(bool Trim = false)
		{
			// A null chain yields an empty string; every leaf class in this file overrides this
			// method with its own output.
			if (_chain == null)
			{
				return "";
			}

			StringBuilder sb = new StringBuilder();
			foreach (PEntity ent in _chain)
			{
				// To handle exponents our way
				if (ent.IsExponent)
				{
					sb.Append(Infra.ExpOpenTag);
					// Trim is passed through unchanged to each child, exponent or not.
					sb.Append(ent.ToHTMLString(Trim));
					sb.Append(Infra.ExpCloseTag);
				}
				else
				{
					sb.Append(ent.ToHTMLString(Trim));
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Flat version based of the chain list (with place holders for vacant fields)
		/// </summary>
		public virtual string ToHTMLString2(bool Trim = false)
		{
			if (_chain == null)
			{
				return "";
			}

			StringBuilder sb = new StringBuilder();
			foreach (PEntity ent in _chain)
			{
				// Children are always rendered untrimmed, whatever Trim was passed in.
				sb.Append(ent.ToHTMLString2(false));
			}
			return sb.ToString();
		}


		public override string ToString()
		{
			// VacantEntity does not override ToString, so a vacant slot prints as an empty string
			// here.
			if (_chain == null)
			{
				return "";
			}

			StringBuilder sb = new StringBuilder();
			foreach (PEntity ent in _chain)
			{
				sb.Append(ent.ToString());
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// Leaf holding a fraction; it starts as Fraction(1, 0, 0, 1), in the sign, whole, numerator,
	/// denominator order used by Infra, i.e. zero, and is flagged pending initialization.
	/// </summary>
	public class FractionSingleEntity : PEntity
	{
		public FractionSingleEntity() : base()
		{
			Data = new Fraction(1, 0, 0, 1);
			pendingInitialize = true;
		}
		public override string ToString()
		{
			return Data.ToString();
		}
		public override string ToHTMLString2(bool Trim = false)
		{
			if (Data == null)
			{
				return "";
			}
			// Casts Data to Fraction, so Data must only ever hold a Fraction in this class.
			return ((Fraction)Data).ToHTMLString(false);
		}
		public override string ToHTMLString(bool Trim = false)
		{
			if (Data == null)
			{
				return "";
			}
			return ((Fraction)Data).ToHTMLString(Trim);
		}

		public override int GetWeight()
		{
			return 0;
		}
	}


	/// <summary>
	/// Leaf wrapping an operator or bracket; it is never pending, so it does not hold up
	/// HasPendingInitialize.
	/// </summary>
	public class OperationSingleEntity : PEntity
	{
		public OperationSingleEntity(PolynomMember p) : base()
		{
			Data = p;
			pendingInitialize = false;
		}
		public override string ToString()
		{
			return Data.ToString();
		}
		public override string ToHTMLString2(bool Trim = false)
		{
			if (Data == null)
			{
				return "";
			}
			return ((Operation)Data).ToHTMLString(false);
		}
		public override string ToHTMLString(bool Trim = false)
		{
			if (Data == null)
			{
				return "";
			}

			// Trim is ignored here; operators render the same either way.
			return ((Operation)Data).ToHTMLString(false);
		}
		public override int GetWeight()
		{
			return -1;
		}
	}

	/// <summary>
	/// Empty slot with no data and no chain; it renders as the placeholder template and is pending,
	/// so any tree still holding one reports HasPendingInitialize as true.
	/// </summary>
	public class VacantEntity : PEntity
	{
		public VacantEntity() : base()
		{
			Data = null;
			pendingInitialize = true;
		}

		public override string ToHTMLString2(bool Trim)
		{
			return Resource.VacantHTMLTemplate;
		}

		public override string ToHTMLString(bool Trim)
		{
			return Resource.VacantHTMLTemplate;
		}

		public override int GetWeight()
		{
			return -1;
		}
	}


	/// <summary>
	/// Addition whose five slots all go through AddToChain, so both brackets also have this entity
	/// as parent.
	/// </summary>
	public class FractionAddEntity : PEntity
	{
		public FractionAddEntity()
			: base()
		{
			_chain = new List<PEntity>();
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.open }));
			AddToChain(new VacantEntity());
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.plus }));
			AddToChain(new VacantEntity());
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.close }));
		}
		/// <summary>
		/// Unlike the base version, passes true to every child.
		/// </summary>
		public override string ToHTMLString2(bool Trim = false)
		{
			StringBuilder sb = new StringBuilder();
			foreach (PEntity ent in _chain)
			{
				sb.Append(ent.ToHTMLString2(true));
			}
			return sb.ToString();
		}
		/// <summary>
		/// Untrimmed output keeps the brackets and renders operands untrimmed, e.g. "(a+b)";
		/// trimmed output drops slots 0 and 4 and trims both operands, giving "a+b".
		/// </summary>
		public override string ToHTMLString(bool Trim = false)
		{
			StringBuilder sb = new StringBuilder();
			if (!Trim)
			{
				sb.Append(_chain[0].ToHTMLString(true));
				sb.Append(_chain[1].ToHTMLString(false));
				sb.Append(_chain[2].ToHTMLString(false));
				sb.Append(_chain[3].ToHTMLString(false));
				sb.Append(_chain[4].ToHTMLString(true));
			}
			else
			{
				sb.Append(_chain[1].ToHTMLString(true));
				sb.Append(_chain[2].ToHTMLString(false));
				sb.Append(_chain[3].ToHTMLString(true));
			}
			return sb.ToString();
		}

		public override int GetWeight()
		{
			return 1;
		}
	}



	/// <summary>
	/// Subtraction laid out like the addition entity, with a minus operator in slot 2.
	/// </summary>
	public class FractionSubEntity : PEntity
	{
		public FractionSubEntity()
			: base()
		{
			_chain = new List<PEntity>();
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.open }));
			AddToChain(new VacantEntity());
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.minus }));
			AddToChain(new VacantEntity());
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.close }));
		}
		public override string ToHTMLString2(bool Trim = false)
		{
			StringBuilder sb = new StringBuilder();
			foreach (PEntity ent in _chain)
			{
				sb.Append(ent.ToHTMLString2(false));
			}
			return sb.ToString();
		}
		public override string ToHTMLString(bool Trim = false)
		{
			StringBuilder sb = new StringBuilder();
			if (!Trim)
			{
				sb.Append(_chain[0].ToHTMLString(false));
				sb.Append(_chain[1].ToHTMLString(false));
				sb.Append(_chain[2].ToHTMLString(false));

				// Untrimmed, the right operand is always rendered untrimmed, so a nested sum or
				// difference keeps its brackets.
				if (_chain[3] is FractionSubEntity || _chain[3] is FractionAddEntity)
				{
					if (((Operation)((OperationSingleEntity)_chain[2]).Data).operation == Constants.minus)
					{
						sb.Append(_chain[3].ToHTMLString(false));
					}
					else
					{
						sb.Append(_chain[3].ToHTMLString(false));
					}
				}
				else
				{
					sb.Append(_chain[3].ToHTMLString(false));
				}

				sb.Append(_chain[4].ToHTMLString(false));
			}
			else
			{
				sb.Append(_chain[1].ToHTMLString(true));
				sb.Append(_chain[2].ToHTMLString(false));

				// Trimmed: a nested sum or difference on the right keeps its brackets while slot 2
				// holds minus, as constructed, so a − (b + c) is not shown as a − b + c; any other
				// right operand is trimmed.
				if (_chain[3] is FractionSubEntity || _chain[3] is FractionAddEntity)
				{
					if (((Operation)((OperationSingleEntity)_chain[2]).Data).operation == Constants.minus)
					{
						sb.Append(_chain[3].ToHTMLString(false));
					}
					else
					{
						sb.Append(_chain[3].ToHTMLString(true));
					}
				}
				else
				{
					sb.Append(_chain[3].ToHTMLString(true));
				}
			}
			return sb.ToString();
		}

		public override int GetWeight()
		{
			return 1;
		}
	}



	/// <summary>
	/// Multiplication whose brackets are added with _chain.Add, so they carry no parent and cannot
	/// be replaced; only the operands and operator are linked.
	/// </summary>
	public class FractionMulEntity : PEntity
	{
		public FractionMulEntity()
			: base()
		{
			_chain = new List<PEntity>();
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.open }));
			AddToChain(new VacantEntity());
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.mul }));
			AddToChain(new VacantEntity());
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.close }));
		}
		/// <summary>
		/// Ignores Trim and never prints slots 0 and 4; a sum or difference operand is rendered
		/// untrimmed so it keeps its brackets, e.g. (a+b)•c, while other operands are trimmed.
		/// </summary>
		public override string ToHTMLString(bool Trim = false)
		{
			StringBuilder sb = new StringBuilder();
			if (_chain[1] is FractionAddEntity || _chain[1] is FractionSubEntity)
			{
				sb.Append(_chain[1].ToHTMLString(false));
			}
			else
			{
				sb.Append(_chain[1].ToHTMLString(true));
			}
			sb.Append(_chain[2].ToHTMLString(false));
			if (_chain[3] is FractionAddEntity || _chain[3] is FractionSubEntity)
			{
				sb.Append(_chain[3].ToHTMLString(false));
			}
			else
			{
				sb.Append(_chain[3].ToHTMLString(true));
			}
			return sb.ToString();
		}

		public override int GetWeight()
		{
			return 3;
		}
	}



	/// <summary>
	/// Division laid out like the multiplication entity, with the same bracket linking and
	/// rendering rules.
	/// </summary>
	public class FractionDivEntity : PEntity
	{
		public FractionDivEntity()
			: base()
		{
			_chain = new List<PEntity>();
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.open }));
			AddToChain(new VacantEntity());
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.div }));
			AddToChain(new VacantEntity());
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.close }));
		}

		/// <summary>
		/// A null side gets a vacant slot, and a supplied entity becomes a child with its parent
		/// set. A call with no arguments binds to the parameterless constructor above, which builds
		/// the same chain.
		/// </summary>
		public FractionDivEntity(PEntity left = null, PEntity right = null)
			: base()
		{
			_chain = new List<PEntity>();
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.open }));
			
			if (left == null)
			{
				AddToChain(new VacantEntity());
			}
			else
			{
				AddToChain(left);
			}

			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.div }));

			if (right == null)
			{
				AddToChain(new VacantEntity());
			}
			else
			{
				AddToChain(right);
			}

			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.close }));
		}

		public override string ToHTMLString(bool Trim = false)
		{
			StringBuilder sb = new StringBuilder();
			if (_chain[1] is FractionAddEntity || _chain[1] is FractionSubEntity)
			{
				sb.Append(_chain[1].ToHTMLString(false));
			}
			else
			{
				sb.Append(_chain[1].ToHTMLString(true));
			}

			sb.Append(_chain[2].ToHTMLString(false));
			if (_chain[3] is FractionAddEntity || _chain[3] is FractionSubEntity)
			{
				sb.Append(_chain[3].ToHTMLString(false));
			}
			else
			{
				sb.Append(_chain[3].ToHTMLString(true));
			}
			return sb.ToString();
		}

		public override int GetWeight()
		{
			return 3;
		}
	}



	/// <summary>
	/// Stacked fraction of three slots, numerator, division operator and denominator, with no
	/// brackets; it renders through a template rather than by concatenation.
	/// </summary>
	public class FractionExpressionEntity : PEntity
	{
		public FractionExpressionEntity()
			: base()
		{
			_chain = new List<PEntity>();
			AddToChain(new VacantEntity());
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.div }));
			AddToChain(new VacantEntity());

		}
		public override int GetWeight()
		{
			return 5;
		}
		public override string ToHTMLString2(bool Trim = false)
		{
			// Numerator and denominator fill format placeholders 2 and 3; placeholders 0 and 1
			// receive empty strings.
			return string.Format(Resource.FractionEntityHTMLTemplate, "", "",
				_chain[0].ToHTMLString2(Trim), _chain[2].ToHTMLString2(Trim));
		}

		public override string ToHTMLString(bool Trim = false)
		{
			// Here the numerator is additionally wrapped between two EmptyDiv strings before
			// formatting.
			return string.Format(Resource.FractionEntityHTMLTemplate, "", "",
				Resource.EmptyDiv + _chain[0].ToHTMLString(Trim) + Resource.EmptyDiv, _chain[2].ToHTMLString(Trim));
		}
	}


	/// <summary>
	/// Sum of two multiplication entities; neither product prints its own brackets, so the markup
	/// reads a•b+c•d.
	/// </summary>
	public class FractionAddMulsCompositeEntity : PEntity
	{
		public FractionAddMulsCompositeEntity()
			: base()
		{
			_chain = new List<PEntity>();
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.open }));
			AddToChain(new FractionMulEntity());
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.plus }));
			AddToChain(new FractionMulEntity());
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.close }));
		}
		public override string ToHTMLString(bool Trim = false)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(_chain[1].ToHTMLString(false));
			sb.Append(_chain[2].ToHTMLString(false));
			sb.Append(_chain[3].ToHTMLString(false));
			return sb.ToString();
		}
		public override int GetWeight()
		{
			return 4;
		}
	}


	/// <summary>
	/// Difference of two multiplication entities, rendered as a•b−c•d.
	/// </summary>
	public class FractionSubMulsCompositeEntity : PEntity
	{
		public FractionSubMulsCompositeEntity()
			: base()
		{
			_chain = new List<PEntity>();
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.open }));
			AddToChain(new FractionMulEntity());
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.minus }));
			AddToChain(new FractionMulEntity());
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.close }));
		}
		public override string ToHTMLString(bool Trim = false)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(_chain[1].ToHTMLString(false));
			sb.Append(_chain[2].ToHTMLString(false));
			sb.Append(_chain[3].ToHTMLString(false));
			return sb.ToString();
		}

		public override int GetWeight()
		{
			return 4;
		}
	}


	/// <summary>
	/// Sum of two division entities, rendered as a÷b+c÷d.
	/// </summary>
	public class FractionAddDivsCompositeEntity : PEntity
	{
		public FractionAddDivsCompositeEntity()
			: base()
		{
			_chain = new List<PEntity>();
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.open }));
			AddToChain(new FractionDivEntity());
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.plus }));
			AddToChain(new FractionDivEntity());
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.close }));
		}
		public override string ToHTMLString(bool Trim = false)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(_chain[1].ToHTMLString(false));
			sb.Append(_chain[2].ToHTMLString(false));
			sb.Append(_chain[3].ToHTMLString(false));
			return sb.ToString();
		}

		public override int GetWeight()
		{
			return 4;
		}
	}


	/// <summary>
	/// Difference of two division entities, rendered as a÷b−c÷d.
	/// </summary>
	public class FractionSubDivsCompositeEntity : PEntity
	{
		public FractionSubDivsCompositeEntity()
			: base()
		{
			_chain = new List<PEntity>();
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.open }));
			AddToChain(new FractionDivEntity());
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.minus }));
			AddToChain(new FractionDivEntity());
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.close }));
		}
		public override string ToHTMLString(bool Trim = false)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(_chain[1].ToHTMLString(false));
			sb.Append(_chain[2].ToHTMLString(false));
			sb.Append(_chain[3].ToHTMLString(false));
			return sb.ToString();
		}

		public override int GetWeight()
		{
			return 4;
		}
	}


	/// <summary>
	/// Left operand is a division whose dividend is a ready-made addition and whose divisor is
	/// vacant; the right operand is a multiplication. The division keeps brackets around its sum,
	/// so the markup reads (a+b)÷c+d•e.
	/// </summary>
	public class FractionAddCompositesEntity : PEntity
	{
		public FractionAddCompositesEntity()
			: base()
		{
			_chain = new List<PEntity>();
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.open }));
			AddToChain(new FractionDivEntity(new FractionAddEntity()));
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.plus }));
			AddToChain(new FractionMulEntity());
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.close }));
		}
		public override string ToHTMLString(bool Trim = false)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(_chain[1].ToHTMLString(false));
			sb.Append(_chain[2].ToHTMLString(false));
			sb.Append(_chain[3].ToHTMLString(false));
			return sb.ToString();
		}

		public override int GetWeight()
		{
			return 4;
		}
	}


	/// <summary>
	/// Power with the base in slot 1 and an exponent in slot 3 flagged IsExponent; unlike
	/// multiplication and division, all five slots go through AddToChain.
	/// </summary>
	public class FractionPowerEntity : PEntity
	{
		public FractionPowerEntity()
			: base()
		{
			_chain = new List<PEntity>();
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.open }));
			AddToChain(new VacantEntity());
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.power }));
			AddToChain(new VacantEntity() { IsExponent = true });
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.close }));
		}

		/// <summary>
		/// A supplied exponent has IsExponent forced on before it is added.
		/// </summary>
		public FractionPowerEntity(PEntity left = null, PEntity right = null)
			: base()
		{
			_chain = new List<PEntity>();
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.open }));
			if (left == null)
			{
				AddToChain(new VacantEntity());
			}
			else
			{
				AddToChain(left);
			}
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.power }));
			if (right == null)
			{
				AddToChain(new VacantEntity() { IsExponent = true });
			}
			else
			{
				right.IsExponent = true;
				AddToChain(right);
			}

			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.close }));
		}

		public override int GetWeight()
		{
			return 10;
		}

		public override string ToHTMLString2(bool Trim = false)
		{
			StringBuilder sb = new StringBuilder();
			foreach (PEntity ent in _chain)
			{
				sb.Append(ent.ToHTMLString2(false));
			}
			return sb.ToString();
		}
		/// <summary>
		/// Untrimmed output is "(", the base, the power operator, the exponent inside superscript
		/// tags, then ")".
		/// </summary>
		public override string ToHTMLString(bool Trim = false)
		{
			StringBuilder sb = new StringBuilder();

			if (!Trim)
			{
				sb.Append(_chain[0].ToHTMLString(false));
				sb.Append(_chain[1].ToHTMLString(false));
				sb.Append(_chain[2].ToHTMLString(false));
				sb.Append(Infra.ExpOpenTag);
				// The exponent keeps its brackets only when it is a sum or difference and slot 2
				// holds minus; slot 2 is constructed as the power operator, so a sum exponent
				// renders trimmed inside the superscript.
				if (_chain[3] is FractionSubEntity || _chain[3] is FractionAddEntity)
				{
					if (((Operation)((OperationSingleEntity)_chain[2]).Data).operation == Constants.minus)
					{
						sb.Append(_chain[3].ToHTMLString(false));
					}
					else
					{
						sb.Append(_chain[3].ToHTMLString(true));
					}
				}
				else
				{
					sb.Append(_chain[3].ToHTMLString(true));
				}
				sb.Append(Infra.ExpCloseTag);
				sb.Append(_chain[4].ToHTMLString(false));
			}
			else
			{
				// Trimmed: the outer brackets are dropped, but a negative fraction base is wrapped
				// in freshly made bracket entities, so (−2/3)^2 is not shown as −2/3^2.
				if (_chain[1] is FractionSingleEntity)
				{
					if (((Fraction)((FractionSingleEntity)_chain[1]).Data).Sign < 0)
					{
						sb.Append(new OperationSingleEntity(new Operation() { operation = Constants.open }).ToHTMLString(false));
						sb.Append(_chain[1].ToHTMLString(true));
						sb.Append(new OperationSingleEntity(new Operation() { operation = Constants.close }).ToHTMLString(false));
					}
					else
					{
						sb.Append(_chain[1].ToHTMLString(true));
					}
				}
				else
				{
					sb.Append(_chain[1].ToHTMLString(true));
				}
				
				sb.Append(_chain[2].ToHTMLString(false));
				sb.Append(Infra.ExpOpenTag);
				
				if (_chain[3] is FractionSubEntity || _chain[3] is FractionAddEntity)
				{
					if (((Operation)((OperationSingleEntity)_chain[2]).Data).operation == Constants.minus)
					{
						sb.Append(_chain[3].ToHTMLString(false));
					}
					else
					{
						sb.Append(_chain[3].ToHTMLString(true));
					}
				}
				else
				{
					sb.Append(_chain[3].ToHTMLString(true));
				}
				sb.Append(Infra.ExpCloseTag);
			}
			return sb.ToString();
		}
	}


	/// <summary>
	/// Power of a power: slot 1 holds a whole power entity and slot 3 a second vacant exponent,
	/// giving (a^b)^c.
	/// </summary>
	public class FractionExpPowerEntity : PEntity
	{
		public FractionExpPowerEntity()
			: base()
		{
			_chain = new List<PEntity>();
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.open }));
			AddToChain(new FractionPowerEntity());
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.power }));
			AddToChain(new VacantEntity() { IsExponent = true });
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.close }));
		}
		public override int GetWeight()
		{
			return 12;
		}
		public override string ToHTMLString2(bool Trim = false)
		{
			StringBuilder sb = new StringBuilder();
			foreach (PEntity ent in _chain)
			{
				sb.Append(ent.ToHTMLString2(false));
			}
			return sb.ToString();
		}
		public override string ToHTMLString(bool Trim = false)
		{
			StringBuilder sb = new StringBuilder();
			// The inner power is rendered untrimmed, so its brackets survive before the outer
			// exponent.
			sb.Append(_chain[1].ToHTMLString(false));
			sb.Append(_chain[2].ToHTMLString(false));
			sb.Append(Infra.ExpOpenTag);
			sb.Append(_chain[3].ToHTMLString(true));
			sb.Append(Infra.ExpCloseTag);

			return sb.ToString();
		}
	}


	/// <summary>
	/// Product of two power entities, rendered a^b•c^d; a slot later replaced by a sum or
	/// difference is rendered untrimmed and keeps its brackets.
	/// </summary>
	public class FractionExpMulEntity : PEntity
	{
		public FractionExpMulEntity()
			: base()
		{
			_chain = new List<PEntity>();
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.open }));
			AddToChain(new FractionPowerEntity());
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.mul }));
			AddToChain(new FractionPowerEntity());
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.close }));
		}
		public override string ToHTMLString(bool Trim = false)
		{
			StringBuilder sb = new StringBuilder();

			if (_chain[1] is FractionAddEntity || _chain[1] is FractionSubEntity)
			{
				sb.Append(_chain[1].ToHTMLString(false));
			}
			else
			{
				sb.Append(_chain[1].ToHTMLString(true));
			}

			sb.Append(_chain[2].ToHTMLString(false));

			if (_chain[3] is FractionAddEntity || _chain[3] is FractionSubEntity)
			{
				sb.Append(_chain[3].ToHTMLString(false));
			}
			else
			{
				sb.Append(_chain[3].ToHTMLString(true));
			}

			return sb.ToString();
		}

		public override int GetWeight()
		{
			return 11;
		}
	}


	/// <summary>
	/// Quotient of two power entities, with the same rendering rules as the product.
	/// </summary>
	public class FractionExpDivEntity : PEntity
	{
		public FractionExpDivEntity()
			: base()
		{
			_chain = new List<PEntity>();
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.open }));
			AddToChain(new FractionPowerEntity());
			AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.div }));
			AddToChain(new FractionPowerEntity());
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.close }));
		}
		public override string ToHTMLString(bool Trim = false)
		{
			StringBuilder sb = new StringBuilder();
			if (_chain[1] is FractionAddEntity || _chain[1] is FractionSubEntity)
			{
				sb.Append(_chain[1].ToHTMLString(false));
			}
			else
			{
				sb.Append(_chain[1].ToHTMLString(true));
			}
			sb.Append(_chain[2].ToHTMLString(false));

			if (_chain[3] is FractionAddEntity || _chain[3] is FractionSubEntity)
			{
				sb.Append(_chain[3].ToHTMLString(false));
			}
			else
			{
				sb.Append(_chain[3].ToHTMLString(true));
			}

			return sb.ToString();
		}

		public override int GetWeight()
		{
			return 11;
		}
	}


	public class FractionExpArithmeticCompositeEntity : PEntity
	{
		public FractionExpArithmeticCompositeEntity()
			: base()
		{
			_chain = new List<PEntity>();
			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.open }));

			// Infra.rnd.Next(1, 3) returns 1 or 2, so each of the three choices is a coin flip,
			// giving eight shapes such as a^b•c^d − e^f÷g^h.
			if (Infra.rnd.Next(1, 3) == 1)
			{
				AddToChain(new FractionExpMulEntity());
			}
			else
			{
				AddToChain(new FractionExpDivEntity());
			}
			
			if (Infra.rnd.Next(1, 3) == 1)
			{
				AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.plus }));
			}
			else
			{
				AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.minus }));
			}

			if (Infra.rnd.Next(1, 3) == 1)
			{
				AddToChain(new FractionExpMulEntity());
			}
			else
			{
				AddToChain(new FractionExpDivEntity());
			}

			_chain.Add(new OperationSingleEntity(new Operation() { operation = Constants.close }));
		}
		/// <summary>
		/// Prints slots 1 to 3 only, so the outer brackets never appear in the markup.
		/// </summary>
		public override string ToHTMLString(bool Trim = false)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(_chain[1].ToHTMLString(false));
			sb.Append(_chain[2].ToHTMLString(false));
			sb.Append(_chain[3].ToHTMLString(false));
			return sb.ToString();
		}

		public override int GetWeight()
		{
			return 13;
		}
	}

}
