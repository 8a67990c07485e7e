// Injected into the Swagger UI page: the password header is typed into a password field.
new MutationObserver(function () {
  document.querySelectorAll('input[name="x-scPassword"]').forEach(function (input) { input.type = 'password'; });
}).observe(document.body, { childList: true, subtree: true });
