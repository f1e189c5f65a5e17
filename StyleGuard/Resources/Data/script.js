// Script of StyleGuard's pages. The pages call back into the application through window.external;
// they need nothing of their own here.
