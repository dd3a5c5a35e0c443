/*
 * Serializable named list of export parameters. The Create factories give an unnamed category
 * holding either one parameter or a copy of a parameter sequence.
 */
namespace Jalmenex.Compiling.Export
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public sealed class Category
    {
        private List<Parameter> parameters;
        private string name;

        public Category(string name)
        {
            this.name = name;
        }

        public static Category Create(Parameter parameter) => 
            new Category(string.Empty) { parameters = new List<Parameter> { parameter } };

        public static Category Create(IEnumerable<Parameter> parameters) => 
            new Category(string.Empty) { parameters = new List<Parameter>(parameters) };

        public string Name
        {
            get => 
                this.name;
            set => 
                this.name = value;
        }

        /// <summary>
        /// The name-only constructor leaves the list unset, so it is created empty on first read
        /// and callers never receive null.
        /// </summary>
        public List<Parameter> Parameters =>
            this.parameters ?? (this.parameters = new List<Parameter>());
    }
}
