using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace PCLMath
{
    /// <summary>
    /// FractionEngine class is the heart of the engine, it does all the process of generating questions statement.
    /// </summary>
    public class FractionEngine
    {
        /// <summary>
        /// Both engines take every range, bound and mode flag from this settings object.
        /// </summary>
        private IFractionQuizGenerationSettings _settings;

        /// <summary>
        /// Default constructor. Set _settings with the parameter.
        /// </summary>
        /// <param name="settings"></param>
        public FractionEngine(IFractionQuizGenerationSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Old generation algorithm.
        /// </summary>
        /// <returns></returns>
        public PEntity GenerateStatement2()
        {
            FractionExpressionEntity statement = new FractionExpressionEntity();

            // ToList takes a snapshot first, because ReplaceWith changes the chain while this loop
            // runs.
            foreach (var x in statement.GetEntityChain().Where(i => i.GetType() == typeof(VacantEntity)).ToList())
            {
                x.ReplaceWith(new FractionAddEntity());
            }

            foreach (var x in statement.GetEntityChain().Where(i => i.GetType() == typeof(VacantEntity)).ToList())
            {
                // The second pass fills only the slots that the add entities left vacant.
                x.ReplaceWith(new FractionSingleEntity() { Data = Infra.GetNextRandomFraction(_settings) });
            }

            return statement;
        }

        /// <summary>
        /// GenerateStatement is a function that generate fraction expression.
        /// </summary>
        /// <param name="experimental">Experimental function is not well tested.</param>
        /// <param name="samebase">Only applicable when using the experimental output.</param>
        /// <returns></returns>
        public PEntity GenerateStatement(bool experimental=false,bool samebase=false)
        {
            //the required variables
            int weight;

            int randomseek;

            bool negativechk = false;
            Fraction baseFract = Infra.GetNextRandomFraction(_settings);
            Evaluator ev = new Evaluator();

            bool firstrun = true;

            List<KeyValuePair<TypeInfo, int>> candidates;

            PEntity superstatement = null;
            PEntity extensionstatement = null;

            // The weight is a budget: each operator placed subtracts its own weight, and building
            // stops once the budget reaches zero or below.
            weight = _settings.GetOverallWeight();

            int lowbound = _settings.GetLowerBound();
            int upperBound = _settings.GetUpperBound();

            // A zero weight returns one bare fraction, with no division or sign handling.
            if (weight == 0) return new FractionSingleEntity() { Data = Infra.GetNextRandomFraction(_settings, null) };

            //if statement becomes negative, retry by emptying everything
            while (!negativechk)
            {
                while (weight > 0)
                {
                    // Candidates must fit the remaining budget and lie in (lowbound, upperBound].
                    candidates = Infra
                        .EngineCache.EntityWeight
                        .Where(    e => 
                                    e.Value <= weight
                                    && e.Value > lowbound 
                                    && e.Value <= upperBound
                                    
                        )
                        .OrderByDescending(x => x.Value)
                        .ToList();

                    // The same index is reused below, and is only used when candidates has items.
                    randomseek = Infra.rnd.Next(0, candidates.Count());

                    //we create random one item
                    if (superstatement == null)
                    {
                        var picked = candidates.ElementAt(randomseek);
                        superstatement = (PEntity) Activator.CreateInstance(picked.Key.AsType());
                        weight -= superstatement.GetWeight();

                    }
                    else
                    {

                        //items is #, + , -, / like signs
                        var items = superstatement.GetEntityChain().Where(i => i.GetType() == typeof(VacantEntity)).ToList();
                        //the items is implemented intelligently to do L->R then R->L
                        //so first run is we go L->R, then set it to false, then R->L, R->L to L->R, so on
                        if (!firstrun) items.Reverse();

                        firstrun = !firstrun;

                        var slot = items.First();     //go get the first 

                        if (candidates.Any())
                        {
                            var picked = candidates.ElementAt(randomseek);
                            extensionstatement = (PEntity) Activator.CreateInstance(picked.Key.AsType());
                            if (extensionstatement is FractionDivEntity)
                            {
                                if (_settings.GetBeautifulDivision()) { /*do nothing*/}
                            }

                            // Carrying IsExponent over keeps an exponent slot an exponent slot
                            // after the replacement.
                            extensionstatement.IsExponent = slot.IsExponent;   //pass the exponent property to the next instance
                            slot.ReplaceWith(extensionstatement);
                            weight = weight - extensionstatement.GetWeight();
                        }
                        else
                        {
                            // When nothing fits above the lower bound, it is dropped to zero so
                            // lighter operators can use up the rest of the budget.
                            lowbound = 0;
                        }
                    }

                }


                if (_settings.GetBeautifulDivision())
                {
                    if (experimental)
                    {
                    // experiment, i.e. mode 2, targeted division
                        SplitEngine(superstatement,Infra.GetNextRandomFraction(_settings,null)* Infra.GetNextRandomFraction(_settings, null));
                    }
                    else
                    {
                        if (superstatement is FractionDivEntity)
                        {
                            GenerateBeatifulDiv(superstatement, _settings.IsDecimal());
                        }
                    }
                }

                if (_settings.GetBeautifulDivision()) {

                    // Each division found here is either given an exact operand pair or split
                    // towards a whole-number target.
                    var denominators = superstatement.GetChain().Where(i => i.GetType() == typeof(FractionDivEntity));

                    if (denominators.Any())
                    {
                        foreach (var x in denominators)
                        {
                            if (x.GetEntityChain().Where(x1 => x1.GetType() == typeof(VacantEntity)).Count() == 2)
                            {
                                GenerateBeatifulDiv(x, _settings.IsDecimal());
                            }
                            else
                            {
                                Fraction val = (Infra.GetNextRandomFraction(_settings, null) * Infra.GetNextRandomFraction(_settings, null));
                                // Zeroing the numerator after ToProper drops the fractional part,
                                // so the split target is whole.
                                val = (val / _settings.GetMaxWhole()).ToProper();
                                val.Numerator = 0;
                                SplitEngine(x, val);
                            }
                        }
                    }

                }

                // Exponent slots get a whole nested expression built from the exponent settings,
                // while other slots get one fraction, or the shared baseFract when samebase is
                // set.
                foreach (var x in superstatement.GetEntityChain().Where(i => i.GetType() == typeof(VacantEntity)))
                {
                    if (x.IsExponent)
                    {
                        FractionEngine subordinate = new FractionEngine(_settings.GetExpSettings());
                        var e = subordinate.GenerateStatement();
                        // A failed exponent fails the whole statement, as an evaluation failure does.
                        if (e == null) return null;
                        e.IsExponent = true;
                        x.ReplaceWith(e);
                    }
                    else
                    {
                        x.ReplaceWith(new FractionSingleEntity() { Data = samebase ? baseFract : Infra.GetNextRandomFraction(_settings), IsExponent = x.IsExponent });
                    }
                }

                if (!_settings.GetNegativeAllowance())
                {
                    long t;
                    List<PolynomMember> d;
                    try
                    {
                        // An evaluation failure returns null, so callers must handle a null
                        // statement.
                        d = superstatement.GetPolynomChain();
                        t = (ev.EvaluateExpression(d).Sign);
                    }
                    catch { return null; }

                    // Only a strictly positive result is accepted, so a zero result is also
                    // redrawn.
                    if (t > 0L)
                    {
                        negativechk = true;
                    }
                    else
                    {
                        // Only the leaf fractions are cleared, keeping IsExponent. Weight is
                        // already spent, so the next pass keeps the operator tree and redraws just
                        // the numbers.
                        foreach (var x in superstatement.GetEntityChain().Where(i => i.GetType() == typeof(FractionSingleEntity)))
                        {
                            x.ReplaceWith(new VacantEntity() { IsExponent = x.IsExponent });
                        }
                    }
                }
                else negativechk = true;
            }


            return superstatement;
        }

        /// <summary>
        /// In a simpler way, complicated division entity will be broken down into simpler things like decimal or small inumeration instead of a bigger one.
        /// </summary>
        /// <param name="statement">The polynom object for dissection</param>
        /// <returns></returns>
        public PEntity GenerateBeatifulDiv(PEntity statement, bool isDecimal=false)
        {
            if (statement is FractionDivEntity)
            {
                // Positions 1 and 3 of the chain hold the two operands.
                if (statement.GetEntityChain()[1] is VacantEntity && statement.GetEntityChain()[3] is VacantEntity)
                {
                    Fraction A, B, C;

                    C = Infra.GetNextRandomFraction(_settings);
                    B= Infra.GetNextRandomFraction(_settings);
                    // The dividend is built as quotient times divisor, so the division is exact.
                    // Example: C = 2/3, B = 3/4 gives A = 1/2, and 1/2 ÷ 3/4 = 2/3.
                    A = C * B;

                    A.Simplify();
                    B.Simplify();

                    // With isDecimal the operands are shown as decimals. Otherwise they are shown
                    // as proper fractions.
                    statement.GetEntityChain()[1].ReplaceWith(new FractionSingleEntity() { Data = (isDecimal) ? (Fraction)A.ToDecimal() : A.ToProper() });
                    statement.GetEntityChain()[3].ReplaceWith(new FractionSingleEntity() { Data = (isDecimal) ? (Fraction)B.ToDecimal() : B.ToProper() });
                }
            }

            return statement;
        }

        /// <summary>
        /// This is an extended research from SplitEngine method. It does the same thing.
        /// </summary>
        /// <param name="statement">The fraction statement to add.</param>
        /// <param name="target">The target to make. Fraction.</param>
        public void TargetToAddition(PEntity statement, Fraction target)
        {
            Fraction value;
            // value is redrawn until it differs from target, so value2 is never zero.
            do
            {
                value = Infra.GetNextRandomFraction(_settings);
            } while (value.EqualsTo(target));
            // The two shares add up to target. Example: target 5/6, value 1/3 gives value2 = 1/2.
            Fraction value2 = target - value;

            if (statement.GetChain()[1] is VacantEntity)
            {
                statement.GetChain()[1].ReplaceWith(new FractionSingleEntity() { Data = value.ToProper()});
            }
            else
            {
                // A non-vacant operand is split again, towards its own share.
                SplitEngine(statement.GetChain()[1], value);
            }

            if (statement.GetChain()[3] is VacantEntity)
            {
                statement.GetChain()[3].ReplaceWith(new FractionSingleEntity() { Data = value2.ToProper()});
            }
            else
            {
                SplitEngine(statement.GetChain()[3], value2);
            }
        }

        /// <summary>
        /// This is an extended research from SplitEngine method. It does the same thing.
        /// </summary>
        /// <param name="statement">The fraction statement to minus.</param>
        /// <param name="target">The target to make. Fraction.</param>
        public void TargetToSubtraction(PEntity statement, Fraction target)
        {
            Fraction value;
            do
            {
                value = Infra.GetNextRandomFraction(_settings);
            } while (value.EqualsTo(target));
            // Left operand is value + target and right operand is value, so their difference is
            // target. Example: target 1/2, value 1/4 gives 3/4 − 1/4.
            Fraction value2 = value + target;
            if (statement.GetChain()[1] is VacantEntity)
            {
                statement.GetChain()[1].ReplaceWith(new FractionSingleEntity() { Data = value2.ToProper() });
            }
            else
            {
                SplitEngine(statement.GetChain()[1], value2);
            }

            if (statement.GetChain()[3] is VacantEntity)
            {
                statement.GetChain()[3].ReplaceWith(new FractionSingleEntity() { Data = value.ToProper() });
            }
            else
            {
                SplitEngine(statement.GetChain()[3], value);
            }
        }

        /// <summary>
        /// This is an extended research from SplitEngine method. It does the same thing.
        /// </summary>
        /// <param name="statement">The fraction statement to divide.</param>
        /// <param name="target">The target to make. Fraction.</param>
        public void TargetToDivision(PEntity statement, Fraction target)
        {
            Fraction value = Infra.GetNextRandomFraction(_settings);
            // Dividend = divisor × target, so the quotient is target. Example: target 2, value 3/5
            // gives 6/5 ÷ 3/5.
            Fraction value2 = value * target;

            if (statement.GetChain()[1] is VacantEntity)
            {
                statement.GetChain()[1].ReplaceWith(new FractionSingleEntity() { Data = value2.ToProper() });
            }
            else
            {
                SplitEngine(statement.GetChain()[1], value2);
            }

            if (statement.GetChain()[3] is VacantEntity)
            {
                statement.GetChain()[3].ReplaceWith(new FractionSingleEntity() { Data = value.ToProper() });
            }
            else
            {
                SplitEngine(statement.GetChain()[3], value);
            }
        }

        /// <summary>
        /// This is an extended research from SplitEngine method. It does the same thing.
        /// </summary>
        /// <param name="statement">The fraction statement to multiply.</param>
        /// <param name="target">The target to make. Fraction.</param>
        public void TargetToMultiplication(PEntity statement, Fraction target)
        {
            Fraction value;
            Fraction value2;
            List<long> divisors = Infra.Divisors(target.ToProper().Whole);

            // With a zero max numerator, the first factor is built from a random divisor of the
            // target's whole part, so the quotient stays whole. Example: target 12, divisor 4
            // gives 4 × 3.
            if (_settings.GetMaxNumerator() == 0)
            {
                value = new Fraction(1, divisors[Infra.rnd.Next(0, divisors.Count())], 0, 1, false);
            }
            else
            {
                value = Infra.GetNextRandomFraction(_settings, null);
            }
            
            // The second factor is whatever remains, so that value × value2 = target.
            value2 = target / value;

            if (statement.GetChain()[1] is VacantEntity)
            {
                statement.GetChain()[1].ReplaceWith(new FractionSingleEntity() { Data = value.ToProper() });
            }
            else
            {
                SplitEngine(statement.GetChain()[1], value);
            }

            if (statement.GetChain()[3] is VacantEntity)
            {
                statement.GetChain()[3].ReplaceWith(new FractionSingleEntity() { Data = value2.ToProper() });
            }
            else
            {
                SplitEngine(statement.GetChain()[3], value2);
            }
        }

        /// <summary>
        /// SplitEngine is an engine that break the statement.
        /// </summary>
        /// <param name="statement">The fraction statement for break down.</param>
        /// <param name="target">The target fraction that you want to make.</param>
        /// <returns></returns>
        public PEntity SplitEngine(PEntity statement, Fraction target)
        {
            // The dispatch compares full type names as strings. Renaming a class or the namespace
            // silently turns that case into a no-op. Single and unlisted types are left unchanged.
            switch(statement.GetType().ToString())
            {
                case "PCLMath.FractionAddEntity":
                    TargetToAddition(statement, target);
                    break;
                case "PCLMath.FractionSubEntity":
                    TargetToSubtraction(statement, target);
                    break;
                case "PCLMath.FractionDivEntity":
                    TargetToDivision(statement, target);
                    break;
                case "PCLMath.FractionMulEntity":
                    TargetToMultiplication(statement, target);
                    break;
                case "PCLMath.FractionSingleEntity":
                    //do nothing
                    break;
            }

            return statement;
        }
    }
}
