// WinForms and process-wide registries (DomainEvents, Application.OpenForms) are shared: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
