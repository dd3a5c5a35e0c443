/*
 * Pairs a bound variable id with whether its binding allows writes.
 */
using System;

namespace Jalmenex.BinaryVisualizationFormat;

internal record VariableWithBindingInfo(Guid Id, bool IsReadWrite);
